// One short test a feature of the game, run the way the player runs it.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins on a freshly booted game, because the GameTest constructor restarts it.
/// </summary>
public class FeatureTests : GameTest {

	[Fact]
	public void StartKeepsTheScreenAwakeAndLoadsTheMainScene () {
		// Screen.sleep starts at -2, so reading -1 shows that the boot set the timeout to keep the
		// screen awake.
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal(-1, Screen.sleepTimeout);
		Assert.NotNull(GameObject.Find("UI Root"));
		Assert.Null(GameObject.Find("Start"));
		// Unity binds a script to a scene object by its file: each one's file bears its class's name.
		string src = Path.Combine(Path.GetDirectoryName(Here()), "..", "src");
		// Here() gives this source file's path, so src is the sibling folder of tests. Every
		// MonoBehaviour subclass in the assembly that holds Strt must match exactly one file of
		// that name in the src tree.
		foreach (Type t in typeof(Strt).Assembly.GetTypes())
			if (t.IsSubclassOf(typeof(MonoBehaviour))) Assert.Single(Directory.GetFiles(src, t.Name + ".cs", SearchOption.AllDirectories));
	}

	/// <summary>
	/// CallerFilePath fills in the calling file's path at build time.
	/// </summary>
	static string Here ([CallerFilePath] string path = "") { return path; }

	[Fact]
	public void TheCatRepeatsARecordedVoice () {
		// The recording is 0.5 s of silence, 1 s of tone at half amplitude, then 3 s of silence,
		// so a clip of about 1 s means only the voiced part was kept.
		Microphone(0.5f, 0, 1, 0.5f, 3, 0);
		Do("press RecordButton", "wait 1");
		Assert.True(Get<UIWidget>("ProgressBar").rightAnchor.relative > 0.2f);
		Assert.True(Get<UIWidget>("VolumeBar").rightAnchor.relative > 0.5f);
		Do("wait 1", "press RecordButton");
		AudioSource cat = Get<AudioSource>("Cat_head");
		Assert.True(cat.isPlaying);
		Assert.InRange(cat.clip.length, 0.99f, 1.01f);
		Assert.Contains("[sound] Cat_head: NewClip (1.00 s)", Output);
		// The default mood is 0.5, and SetNastr picks Tex_mouth[2] because 0.5 < 0.5 is false.
		Assert.Equal("mouth_glad", Tex("Mouth"));
		Do("wait 0.3");
		// A sine tone of amplitude 0.5 has an RMS of about 0.354, which is above 0.05, so
		// FixedUpdate shows Tex_mouth[1].
		Assert.Equal("mouth_open", Tex("Mouth"));
	}

	[Fact]
	public void ThePlayButtonReplaysAndStopsTheClip () {
		// The play button is hidden until a clip exists.
		Assert.Equal(0, Get<UIWidget>("PlayButton").alpha);
		Microphone(2, 0.5f);
		Do("press RecordButton", "wait 1", "press RecordButton", "wait 3", "press PlayButton");
		Assert.Contains("Play", Output);
		Assert.True(Get<AudioSource>("Cat_head").isPlaying);
		Do("press PlayButton");
		Assert.False(Get<AudioSource>("Cat_head").isPlaying);
	}

	[Fact]
	public void PettingTheCatMeowsAndOpensItsMouth () {
		// Not every press starts a sound, so the test presses up to 20 times.
		for (int i = 0; i < 20 && !Get<AudioSource>("Body").isPlaying; i++) Do("press Body");
		Assert.StartsWith("meow_kind", Get<AudioSource>("Body").clip.name);
		Do("wait 0.1");
		Assert.Equal("mouth_open", Tex("Mouth"));
		Do("wait 1");
		Assert.Equal("mouth_glad", Tex("Mouth"));
	}

	[Fact]
	public void APianoKeyLightsAndPlaysItsNote () {
		Do("keydown A", "wait 0.1");
		Assert.Contains("[sound] 12Keys_sounder_element: piano_1 (1.50 s)", Output);
		Assert.Equal("white_left_on", Tex("12Keys_key(Clone)"));
		Do("keyup A", "wait 0.1");
		Assert.Equal("white_left_off", Tex("12Keys_key(Clone)"));
		Do("press 12Keys_key_collider1", "wait 0.1");
		Assert.Contains("[sound] 12Keys_sounder_element(Clone): piano_1", Output);
		// Playing the note from the collider changes the cat's mood.
		Assert.Equal(0.516f, Get<CatSpeakingScr>("Cat_head").V_nastr_sv, 4);
		Assert.Equal("A", Get<UILabel>("Label_1").text);
	}

	[Fact]
	public void AXylophoneKeyPlaysItsSound () {
		Do("press Qsilophone_key3", "release Qsilophone_key3");
		Assert.Contains("[sound] Qsilophone_sounder(Clone): qsilophone_3 (1.00 s)", Output);
	}

	[Fact]
	public void OneLoopPlaysAtATime () {
		// ScreenButton.OnPress passes its V_state to MainGameScript.SetState, which changes the
		// screen.
		Do("press ScreenButton1", "wait 1", "press Loop1", "wait 1");
		Assert.True(Get<AudioSource>("Loop1").isPlaying);
		Assert.Equal(1, Get<AudioSource>("Loop1").volume);
		// Starting Loop2 stops Loop1, and pressing Loop2 again stops it too.
		Do("press Loop2", "wait 1");
		Assert.False(Get<AudioSource>("Loop1").isPlaying);
		Assert.True(Get<AudioSource>("Loop2").isPlaying);
		Do("press Loop2", "wait 1");
		Assert.False(Get<AudioSource>("Loop2").isPlaying);
	}

	[Fact]
	public void AScreenButtonSlidesTheScreens () {
		Do("press ScreenButton3", "wait 0.2");
		// The screens are still sliding 0.2 s after the press.
		Assert.False(Get<MainGameScript>("UI Root").isActive());
		Do("wait 1");
		Assert.True(Get<MainGameScript>("UI Root").isActive());
		Assert.Equal(1, Get<UIWidget>("DownerPanel4_10_BG").alpha, 3);
		Assert.Equal(0, Get<UIWidget>("DownerPanel_BG").alpha, 3);
		Assert.Equal(-100, Get<UIPanel>("DownerPanel").topAnchor.absolute);
	}

	[Fact]
	public void AMiniGameHitScoresByHeight () {
		Do("press ScreenButton3", "wait 9");
		float y = GameObject.Find("Ball(Clone)").transform.localPosition.y;
		// Execute's first regex group takes the quoted word and drops the quotes.
		Do("press \"Ball(Clone)\"");
		// The score is 10 - (int)(y / 21). For example, y = 105 gives 10 - 5, which shows as "5".
		Assert.Equal((10 - (int)(y / 21)).ToString(), Get<UILabel>("Scores").text);
		Assert.Contains("[sound] Ball(Clone): ball_hit", Output);
	}

	[Fact]
	public void TheVolumeSliderIsKeptForTheNextStart () {
		Do("slide VolumeSlider/VerticalSliderB_slider 0.5", "wait 0.1");
		// A slider position of 0.5 gives 0.5^1.75, which is about 0.297.
		Assert.Equal(Mathf.Pow(0.5f, 1.75f), Get<SliderMainScript>("VolumeSlider").Value);
		Restart();
		// Restart keeps PlayerPrefs, so the stored slider position comes back after the new boot.
		Assert.Equal(0.5f, GameObject.Find("VolumeSlider").transform.FindChild("VerticalSliderB_slider").GetComponent<UISlider>().value, 4);
	}

	[Fact]
	public void AppEventsReachTheAdSdk () {
		Assert.Contains("[ad SDK] com.am.events.Event.newSceneEvent()", Output);
		// The send command calls the named method on the object through SendMessage.
		Do("send CustomResourcesManager OnApplicationInactive", "send CustomResourcesManager ShowInterstitial");
		Assert.Contains("[ad SDK] com.am.events.Event.applicationInactiveEvent()", Output);
		Assert.Contains("[ad SDK] com.am.events.Event.showInterstitial()", Output);
	}
}

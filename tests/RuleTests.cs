// The rules, branches and error paths that the features rest on.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The recorder is checked on the clip's shape, its stop conditions and a missing microphone.
/// </summary>
public class RecordingTests : GameTest {

	[Fact]
	public void TheClipKeepsTheVoicedPartWithFades () {
		Microphone(0.5f, 0, 1, 0.5f, 3, 0);
		// The clip is read back sample by sample, at 44100 samples a second.
		Do("press RecordButton", "wait 2", "press RecordButton");
		AudioClip clip = Get<AudioSource>("Cat_head").clip;
		float[] w = new float[clip.samples];
		clip.GetData(w, 0);
		// The first 2500 samples, about 57 ms, are silent.
		Assert.All(w.Take(2500), s => Assert.Equal(0, s));
		// The next 1000 samples rise but stay well below the tone's 0.5 amplitude, which is a
		// fade-in.
		Assert.InRange(w.Skip(2500).Take(1000).Max(), 0.001f, 0.05f);
		// By sample 20000 the tone is at its full 0.5 amplitude.
		Assert.InRange(w.Skip(20000).Take(1000).Max(), 0.49f, 0.51f);
		// The last 100 samples have faded out to at most 0.02.
		Assert.InRange(w.Skip(w.Length - 100).Max(), 0, 0.02f);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void RecordingStopsAtTheTimeLimitOrAfterSilence (bool silence) {
		// In the silence case the input is 0.5 s of tone then 5 s of silence. In the other case it
		// is 5 s of tone with the time limit lowered to 1 s.
		Microphone(silence ? 0.5f : 5, 0.5f, 5, 0);
		if (!silence) Get<LAFM_MainScr>("UI Root").V_time_max = 1;
		Do("press RecordButton", "wait 0.9");
		// Both cases are still recording at 0.9 s.
		Assert.True(Get<LAFM_MainScr>("UI Root").isRecording_sv);
		Do(silence ? "wait 4" : "wait 0.2");
		Assert.False(Get<LAFM_MainScr>("UI Root").isRecording_sv);
		// Precision 1 compares to one decimal place, so the clip is about 0.5 s after silence and
		// about 1 s at the limit.
		Assert.Equal(silence ? 0.5f : 1, Get<AudioSource>("Cat_head").clip.length, 1);
	}

	[Fact]
	public void WithoutAMicrophoneNothingRecords () {
		// The constructor cleared MICROPHONE_WAV, so no microphone is found.
		Do("press RecordButton", "wait 1");
		Assert.Contains("Microphone not Connected", Output);
		Assert.False(Get<LAFM_MainScr>("UI Root").isRecording_sv);
		Assert.Null(Get<AudioSource>("Cat_head").clip);
	}
}

public class CatTests : GameTest {

	[Theory]
	[InlineData(0.1f, "meow_angry", "mouth_sad")]
	[InlineData(0.3f, "meow_middle", "mouth_sad")]
	[InlineData(0.9f, "meow_glad", "mouth_glad")]
	public void TheMeowAndTheMouthFollowTheMood (float mood, string meow, string mouth) {
		// The setter clamps the mood to 0 through 1.
		Get<CatSpeakingScr>("Cat_head").V_nastr_sv = mood;
		// A fixed seed makes the presses that meow repeat from run to run.
		Random.seed = 7;
		for (int i = 0; i < 30 && !Get<AudioSource>("Body").isPlaying; i++) Do("press Body");
		Assert.StartsWith(meow, Get<AudioSource>("Body").clip.name);
		Do("wait 1.1");
		// SetNastr shows the sad mouth below 0.5 and the glad one otherwise, so 0.1 and 0.3 give
		// sad and 0.9 gives glad.
		Assert.Equal(mouth, Tex("Mouth"));
	}
}

public class InstrumentTests : GameTest {

	[Fact]
	public void EachKeyboardKeyPlaysItsNote () {
		// Each key is pressed and released, with 20 ms between keys.
		foreach (string key in "ASDFGHJWETYU".Select(c => c.ToString())) Do("keydown " + key, "keyup " + key, "wait 0.02");
		string[] notes = Regex.Matches(Output, @"piano_(\d+)").Select(m => m.Groups[1].Value).ToArray();
		// The notes heard are listed in the order the keys were pressed.
		Assert.Equal(new[] { "1", "3", "5", "6", "8", "10", "12", "2", "4", "7", "9", "11" }, notes);
	}

	[Fact]
	public void TheKeysCanBeRemapped () {
		A12KeysScr piano = Get<A12KeysScr>("12Keys");
		Do("wait 0.1");
		// The mapping changes only through Update_keyboards, given a copy with its first key
		// replaced by Z.
		KeyCode[] keys = (KeyCode[])piano.Keyboard.Clone();
		keys[0] = KeyCode.Z;
		piano.Update_keyboards(keys);
		// The test supplies 12 new clips and 8 new textures.
		piano.Update_key_sounds(Enumerable.Range(1, 12).Select(i => AudioClip.Create("new_" + i, 100, 1, 44100, false, false)).ToArray());
		piano.Update_key_textures(Enumerable.Range(0, 8).Select(i => new Texture("tex" + i)).ToArray());
		Do("wait 0.1");
		Assert.Equal("Z", Get<UILabel>("Label_1").text);
		Assert.Equal("tex1", Tex("12Keys_key(Clone)"));
		Do("keydown A", "keyup A", "keydown Z", "wait 0.1");
		// Regex.Match finds the first remapped clip heard, new_4.
		Assert.Equal("new_4", Regex.Match(Output, @"new_\d+").Value);
		// Z lights the key with the first new texture.
		Assert.Equal("tex0", Tex("12Keys_key(Clone)"));
	}

	[Fact]
	public void ABusySounderFadesOutBeforeItsNextNote () {
		// Twelve quick notes on A keep the sounders busy.
		for (int i = 0; i < 12; i++) Do("keydown A", "keyup A", "wait 0.02");
		AudioSource first = Get<AudioSource>("12Keys_sounder_element");
		Do("keydown S", "keyup S");
		// Right after S, the first sounder still holds piano_1 and is fading.
		Assert.Equal("piano_1", first.clip.name);
		Assert.True(first.volume < 1);
		Do("wait 0.1");
		// After 0.1 s it has switched to piano_3 at full volume.
		Assert.Equal("piano_3", first.clip.name);
		Assert.Equal(1, first.volume);
	}

	[Fact]
	public void AXylophoneKeyWithNoSuchSoundSaysSo () {
		// 12 is a sound number the key has no clip for.
		Get<QsilophoneKey>("Qsilophone_key1").V_snd = 12;
		Do("press Qsilophone_key1");
		Assert.Contains("Нет такого звука!", Output);
		Assert.DoesNotContain("[sound] Qsilophone", Output);
	}

	[Fact]
	public void ALoopFollowsItsScreenAndHushesWhileRecording () {
		Do("press Loop1", "wait 1");
		// On the start screen the loop plays at volume 0.
		Assert.Equal(0, Get<AudioSource>("Loop1").volume);
		Do("press ScreenButton2", "wait 1");
		Assert.Equal(1, Get<AudioSource>("Loop1").volume);
		Microphone(5, 0.5f);
		Do("press RecordButton", "wait 0.5");
		// Recording stops the loop.
		Assert.False(Get<AudioSource>("Loop1").isPlaying);
	}
}

public class ScreenTests : GameTest {

	[Fact]
	public void TheMiniGameStartsOnScreenThreeAndItsMusicStopsOnLeaving () {
		// At 1.5 s the countdown shows 3 and the mini-game music is playing.
		Do("press ScreenButton3", "wait 1.5");
		Assert.Equal("3", Get<UILabel>("Countdown").text);
		Assert.True(Get<AudioSource>("BG_texture3").isPlaying);
		Do("press MiniGameBackButton", "wait 1");
		Assert.False(Get<AudioSource>("BG_texture3").isPlaying);
		// The back button returns to state 0 and stops the music.
		Assert.Equal(0, Get<MainGameScript>("UI Root").V_state_sv);
		Assert.Equal(1, Get<UIWidget>("DownerPanel_BG").alpha, 3);
	}

	[Fact]
	public void AMissScoresNothingAndTheBallFadesAway () {
		// Pressing the ball at 7 s misses: no points, and 0.3 s later the ball has left its
		// parent.
		Do("press ScreenButton3", "wait 7");
		GameObject ball = GameObject.Find("Ball(Clone)");
		Do("press \"Ball(Clone)\"");
		Assert.Contains("[sound] Ball(Clone): ball_miss", Output);
		Assert.Equal("0", Get<UILabel>("Scores").text);
		Do("wait 0.3");
		Assert.Null(ball.transform.parent);
	}

	[Fact]
	public void FiveSecondsAfterTheGameTheBackButtonIsPressed () {
		// After 40 s the timer shows 0 while the screen stays in state 3. About 5 s later the back
		// button takes it to state 0.
		Do("press ScreenButton3", "wait 40");
		Assert.Equal("0", Get<UILabel>("BigTimer").text);
		Assert.Equal(3, Get<MainGameScript>("UI Root").V_state_sv);
		Do("wait 5.5");
		Assert.Equal(0, Get<MainGameScript>("UI Root").V_state_sv);
	}
}

public class SettingsTests : GameTest {

	[Fact]
	public void TheMuteButtonSilencesTheVolumeAndShowsIt () {
		// The mute button sends the volume to 0 and changes its own texture. Pressing it again
		// restores 1.
		Do("slide VolumeSlider/VerticalSliderB_slider 1", "press VolumeSlider/VerticalSliderB_button", "wait 0.1");
		Assert.Equal(0, Get<SliderMainScript>("VolumeSlider").Value);
		Assert.Equal("mute", Tex("VerticalSliderB_button"));
		Do("press VolumeSlider/VerticalSliderB_button", "wait 0.1");
		Assert.Equal(1, Get<SliderMainScript>("VolumeSlider").Value);
		Assert.Equal("VerticalSliderB_button", Tex("VerticalSliderB_button"));
	}

	[Fact]
	public void TheOtherSliderRunsFromMinThroughMiddleToMaxAndResets () {
		SliderMainScript pan = Get<SliderMainScript>("PanSlider");
		// Slider positions 0.25 and 0.75 give -0.5 and 0.5, and the button resets the value to 0.
		Do("slide PanSlider/VerticalSliderB_slider 0.25");
		Assert.Equal(-0.5f, pan.Value);
		Do("slide PanSlider/VerticalSliderB_slider 0.75");
		Assert.Equal(0.5f, pan.Value);
		Do("press PanSlider/VerticalSliderB_button");
		Assert.Equal(0, pan.Value);
		pan.SetValue(-1);
		// One frame saves the value under "Pan", and Restart reads it back.
		Do("wait 0.02");
		Assert.Equal(-1, PlayerPrefs.GetFloat("Pan"));
		Restart();
		Assert.Equal(-1, Get<SliderMainScript>("PanSlider").Value);
	}
}

public class EventTests : GameTest {

	[Fact]
	public void PauseAndResumeArePassedOn () {
		Time.timeScale = 0;
		Do("wait 0.1");
		Time.timeScale = 1;
		Do("wait 0.1");
		// The newline makes sure each event is a whole line of output.
		Assert.Contains("[ad SDK] com.am.events.Event.pauseSceneEvent()\n", Output);
		Assert.Contains("[ad SDK] com.am.events.Event.resumeSceneEvent()\n", Output);
	}

	[Fact]
	public void OneManagerSurvivesLevelLoadsAndReportsEachNewScene () {
		GameObject manager = GameObject.Find("CustomResourcesManager");
		Application.LoadLevel(0);
		Do("wait 0.2");
		// One newSceneEvent comes from the boot and one from the load. The manager's class is
		// loaded once, and the same object survives the load.
		Assert.Equal(2, Regex.Matches(Output, "newSceneEvent").Count);
		Assert.Single(Regex.Matches(Output, "Load class"));
		Assert.Same(manager, GameObject.Find("CustomResourcesManager"));
	}
}

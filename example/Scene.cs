// The host's part: the game's levels 0 and 1, built in code as the Unity scenes held them (objects,
// scripts, inspector values), with blank placeholder textures and silent placeholder clips.
using UnityEngine;
using CustomCode;

public static class Scene {

	// Starts the game as the Unity player does: level 0, then frames (its Strt loads level 1).
	public static void Boot () {
		// Reset also empties the level list, and AddLevel appends, so indices follow registration
		// order: "Start" becomes level 0 and "Main" level 1, the numbers Application.LoadLevel
		// takes.
		Engine.Reset();
		Engine.AddLevel("Start", Level0);
		Engine.AddLevel("Main", Level1);
		Engine.Start();
		// 0.1 s of frames is Math.Round(0.1 / 0.02) = 5 frames, run before the first command is
		// read.
		Engine.Run(0.1f);
	}

	static void Level0 () {
		Obj("Start", null).AddComponent<Strt>();
		Obj("CustomResourcesManager", null).AddComponent<CustomResourcesManager>();
	}

	/// <summary>
	/// Levels are built inside Engine.Load, which holds Awake back until the builder returns, so
	/// each value set below after AddComponent is already in place when the scripts' Awake runs.
	/// </summary>
	static void Level1 () {
		GameObject root = Obj("UI Root", null);
		// ScreenButton reaches MainGameScript through GameObject.Find("UI Root"), so this object's
		// name must stay as it is.
		MainGameScript main = root.AddComponent<MainGameScript>();
		LAFM_MainScr lafm = root.AddComponent<LAFM_MainScr>();

		// Screen 0: the cat, recording and the settings.
		GameObject down = Panel("DownerPanel", root, 1), upper = Panel("UpperPanel", root, 1), left = Panel("Leftpanel", root, 1);
		// Screen 0's panels and widgets start at alpha 1 and those of the other screens at alpha
		// 0.
		Widget("BG_texture2", root, 1);
		GameObject cat = Obj("Cat", root);
		cat.transform.localPosition = new Vector3(0, -61, 0);
		GameObject head = Obj("Cat_head", cat);
		head.AddComponent<AudioSource>();
		// CatSpeakingScr indexes this array as 0, 1 and 2 and looks the mouth up with
		// FindChild("Mouth"), so the order must hold and Mouth must stay a direct child of the
		// head.
		head.AddComponent<CatSpeakingScr>().Tex_mouth = new[] { new Texture("mouth_sad"), new Texture("mouth_open"), new Texture("mouth_glad") };
		Widget("Mouth", head, 1).mainTexture = new Texture("mouth_glad");
		GameObject body = Widget("Body", cat, 1).gameObject;
		body.AddComponent<AudioSource>();
		BodyMeawScr meow = body.AddComponent<BodyMeawScr>();
		// Each set is five 1-second clips named from _1 up, meow_angry_1 to meow_angry_5.
		meow.Snd_m1 = Snds("meow_angry", 5, 1); meow.Snd_m2 = Snds("meow_middle", 5, 1);
		meow.Snd_m3 = Snds("meow_kind", 5, 1); meow.Snd_m4 = Snds("meow_glad", 5, 1);

		GameObject record = Widget("RecordButton", down, 1).gameObject;
		record.AddComponent<AudioSource>();
		LAFM_ButtonSample button = record.AddComponent<LAFM_ButtonSample>();
		button.Obj_LAFM = root; button.Obj_target = head;
		Widget("PlayButton", down, 0).gameObject.AddComponent<PlayButtonScr>().Tex_on = new Texture("play_on");
		lafm.isVolAnalyze = true; lafm.Obj_VolAnalyze = Widget("VolumeBar", down, 1).gameObject;
		lafm.isProgressBar = true; lafm.Obj_ProgressBar = Widget("ProgressBar", down, 0).gameObject;
		lafm.V_timeout = 2;
		Slider("VolumeSlider", upper, "Volume", true);
		Slider("PanSlider", upper, "Pan", false);
		for (int i = 1; i <= 3; i++) ScreenButton("ScreenButton" + i, left, i);

		// Screen 1: the xylophone; screens 1 and 2: the loops.
		GameObject xylophone = Obj("Qsilophone", Panel("DownerPanel2_4", root, 0));
		QsilophoneMain q = xylophone.AddComponent<QsilophoneMain>();
		q.Snd_q = Snds("qsilophone", 12, 1);
		GameObject keys = Obj("Qsilophone_panel", Obj("Qsilophone_anchor", xylophone));
		for (int i = 0; i < 12; i++) {
			QsilophoneKey key = Widget("Qsilophone_key" + (i + 1), keys, 1).gameObject.AddComponent<QsilophoneKey>();
			key.V_snd = i; key.Tex_on = new Texture("qsilophone_key_on");
		}
		q.Obj_sounder = Sounder("Qsilophone_sounder", xylophone);
		ScreenButton("BackButton", Panel("Leftpanel2_5", root, 0), 0);
		GameObject loops = Obj("LoopGroup", Obj("Loops", Panel("Rightpanel2_12", root, 0)));
		for (int i = 1; i <= 3; i++) {
			GameObject loop = Widget("Loop" + i, loops, 1).gameObject;
			// Each loop has its own AudioSource with a 4-second clip of 4 * 44100 = 176400
			// samples.
			loop.AddComponent<AudioSource>().clip = Snd("loop" + i, 4);
			loop.AddComponent<PianoLoopButton>().Tex_on = new Texture("loop_on");
		}

		// Screen 2: the piano.
		Panel("DownerPanel3_6", root, 0);
		GameObject piano = Obj("12Keys", Widget("A12Keys_BG", root, 0).gameObject);
		A12KeysScr keys12 = piano.AddComponent<A12KeysScr>();
		keys12.isKeyboard_test = true;
		keys12.Keys_sounds = Snds("piano", 12, 1.5f);
		keys12.Tex_white_left_off = new Texture("white_left_off"); keys12.Tex_white_left_on = new Texture("white_left_on");
		keys12.Tex_white_middle_off = new Texture("white_middle_off"); keys12.Tex_white_middle_on = new Texture("white_middle_on");
		keys12.Tex_white_right_off = new Texture("white_right_off"); keys12.Tex_white_right_on = new Texture("white_right_on");
		keys12.Tex_black_off = new Texture("black_off"); keys12.Tex_black_on = new Texture("black_on");
		// One key object serves as the template, with two collider children, nested 12Keys >
		// 12Keys_anchor > 12Keys_key.
		GameObject template = Widget("12Keys_key", Widget("12Keys_anchor", piano, 1).gameObject, 1).gameObject;
		template.AddComponent<A12KeysKeyScr>();
		template.AddComponent<A12KeysKeyboard>();
		for (int i = 1; i <= 2; i++) {
			GameObject collider = Obj("12Keys_key_collider" + i, template);
			collider.AddComponent<UISprite>();
			collider.AddComponent<A12KeysColliderScr>();
		}
		GameObject help = Obj("12Keys_anchor_HelpPanel", Widget("12Keys_anchor_Help", piano, 1).gameObject);
		for (int i = 1; i <= 12; i++) Obj("Label_" + i, help).AddComponent<UILabel>();
		Sounder("12Keys_sounder_element", Obj("12Keys_sounder_anchor", piano));

		// Screen 3: the mini-game.
		GameObject scores = Panel("DownerPanel4_10", root, 0), timers = Panel("UpperPanel4_8", root, 0);
		// Back buttons carry state 0 and ScreenButton1 to 3 carry 1 to 3; a press sends that
		// number to MainGameScript.SetState.
		GameObject back = ScreenButton("MiniGameBackButton", Panel("Leftpanel4_7", root, 0), 0);
		Panel("Rightpanel5_9", root, 0);
		GameObject game = Widget("BG_texture3", root, 0).gameObject;
		game.AddComponent<AudioSource>();
		MiniGameScr mini = game.AddComponent<MiniGameScr>();
		main.MiniGameObj = game;
		// Three 40-second clips of 1764000 samples each; AudioClip allocates their samples only
		// when first read or written.
		mini.Snd_m = Snds("minigame_music", 3, 40);
		mini.Tex_ball = new[] { new Texture("ball1"), new Texture("ball2"), new Texture("ball3"), new Texture("ball4"), new Texture("ball5") };
		mini.Obj_back = back;
		mini.Obj_timer_label = Widget<UILabel>("Countdown", game, 0).gameObject;
		mini.Obj_BIGtimer = Widget<UILabel>("BigTimer", timers, 1).gameObject;
		mini.Obj_scores = Widget<UILabel>("Scores", scores, 1).gameObject;
		GameObject balls = Obj("Balls", game);
		mini.Obj_b_par1 = Obj("Column1", balls); mini.Obj_b_par2 = Obj("Column2", balls);
		mini.Obj_b_par1.AddComponent<BallCaptureScr>().Obj_main = game;
		mini.Obj_b_par2.AddComponent<BallCaptureScr>().Obj_main = game;
		mini.Obj_ball = Widget("Ball", game, 1).gameObject;
		mini.Obj_ball.AddComponent<AudioSource>();
		MiniGameBallScr ball = mini.Obj_ball.AddComponent<MiniGameBallScr>();
		ball.Obj_main = game; ball.Obj_cat = head;
		ball.Snd = new[] { Snd("ball_miss", 0.5f), Snd("ball_hit", 0.5f), Snd("ball_hit_best", 0.5f) };
	}

	static GameObject Obj (string name, GameObject parent) {
		// The new object registers itself as a scene root; assigning the parent then moves it from
		// the roots into the parent's children.
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	static T Widget<T> (string name, GameObject parent, float alpha) where T : UIWidget {
		T w = Obj(name, parent).AddComponent<T>();
		w.alpha = alpha;
		return w;
	}

	/// <summary>
	/// Calls without a type argument pick this overload: a UITexture whose placeholder texture
	/// takes the widget's name, so "RecordButton" gets a Texture named "RecordButton".
	/// </summary>
	static UITexture Widget (string name, GameObject parent, float alpha) {
		UITexture w = Widget<UITexture>(name, parent, alpha);
		w.mainTexture = new Texture(name);
		return w;
	}

	// A panel of a screen: its child 0 is the widget that shows or hides it.
	static GameObject Panel (string name, GameObject parent, float alpha) {
		// Returns the _BG widget, not the UIPanel object, so callers hang children under it:
		// Panel("DownerPanel", root, 1) makes DownerPanel > DownerPanel_BG, and RecordButton sits
		// at DownerPanel/DownerPanel_BG/RecordButton.
		return Widget(name + "_BG", Obj(name, parent).AddComponent<UIPanel>().gameObject, alpha).gameObject;
	}

	static GameObject ScreenButton (string name, GameObject parent, int state) {
		GameObject b = Widget(name, parent, 1).gameObject;
		b.AddComponent<ScreenButton>().V_state = state;
		return b;
	}

	static GameObject Sounder (string name, GameObject parent) {
		GameObject s = Obj(name, parent);
		s.AddComponent<AudioSource>();
		s.AddComponent<A12KeysSounderScr>();
		return s;
	}

	static void Slider (string name, GameObject parent, string par, bool mute) {
		GameObject s = Obj(name, parent);
		SliderMainScript m = s.AddComponent<SliderMainScript>();
		m.Str_par = par; m.isMute = mute; m.Tex_mute_off = new Texture("mute");
		// The player's slide command needs the UISlider, which sits on this child and not on the
		// slider's root, so it is addressed as VolumeSlider/VerticalSliderB_slider.
		GameObject bar = Obj("VerticalSliderB_slider", s);
		bar.AddComponent<UISprite>();
		bar.AddComponent<UISlider>();
		Widget("VerticalSliderB_button", s, 1).gameObject.AddComponent<SliderButtonScript>();
	}

	static AudioClip Snd (string name, float seconds) {
		// Mono at 44100 Hz; the sample count is truncated, so 0.5 s gives 22050 samples and 1.5 s
		// gives 66150.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false, false);
	}

	static AudioClip[] Snds (string name, int count, float seconds) {
		AudioClip[] clips = new AudioClip[count];
		// Names take a 1-based suffix: Snds("piano", 12, 1.5f) gives piano_1 to piano_12 at
		// indices 0 to 11.
		for (int i = 0; i < count; i++) clips[i] = Snd(name + "_" + (i + 1), seconds);
		return clips;
	}
}

// The Unity host's part: builds the levels, runs the frames and feeds them the touches and keys typed in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each level from code, giving objects the names the scripts look them up by, then drives
/// the engine from console commands. The built list keeps every object made in the current level,
/// so show can still report on inactive ones that GameObject.Find skips.
/// </summary>
public static class Program
{
	/// <summary>
	/// Emptied at the start of each level builder, so it holds only the current level's objects.
	/// Destroyed ones stay in it but compare equal to null, and Show's filter drops them.
	/// </summary>
	static List<GameObject> built = new List<GameObject>();

	public static void Main()
	{
		// Levels must be registered before the first frame, because LoadPending looks the builder
		// up by name and throws for an unknown one.
		Register();
		Application.LoadLevel("MenuScene");
		// One frame (Math.Round of 1/60 × 60 = 1): LoadLevel only marks the level as pending, and
		// this frame builds the menu, wakes its scripts and calls Start before any input is read.
		Time.Run(1 / 60f);
		string line;
		// Ends at the end of input, or once a script has called Application.Quit.
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries tolerates repeated spaces; a blank line gives no words and maps
			// to "", which matches no case.
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (w.Length == 0 ? "" : w[0])
			{
				case "touch":
					// "touch x y [taps]" replaces all fingers with one Moved finger, with tapCount
					// 1 by default. For example, "touch 240 160 2" is a double tap at the screen's
					// middle. A missing or non-numeric coordinate throws out of Main.
					Input.touches = new[] { new Touch { phase = TouchPhase.Moved, tapCount = w.Length > 3 ? int.Parse(w[3]) : 1, position = new Vector2(float.Parse(w[1]), float.Parse(w[2])) } };
					break;
				case "up":
					// Fingers and keys otherwise stay down across waits, so a touch lasts until
					// this command lifts it.
					Input.touches = new Touch[0];
					Input.keys.Clear();
					break;
				case "key":
					// Only Escape exists in KeyCode. Adding it twice is harmless because GetKey
					// only checks Contains.
					Input.keys.Add(Enum.Parse<KeyCode>(w[1]));
					break;
				case "wait":
					// Runs round(s × 60) frames; "wait 0.5" gives 30. Input changes only between
					// commands, so a touch is seen only by the frames of a following wait.
					Time.Run(float.Parse(w[1]));
					break;
				case "show":
					// Substring rather than w[1] keeps names with spaces whole, such as "Main
					// Camera".
					Show(line.Trim().Substring(5));
					break;
			}
		}
	}

	public static void Register()
	{
		Application.AddLevel("MenuScene", Menu);
		Application.AddLevel("GameScene", Game);
	}

	static void Show(string name)
	{
		// Find returns only objects active in the hierarchy. The fallback takes the first matching
		// object in creation order, such as the inactive optionsMenu.
		GameObject g = GameObject.Find(name) ?? built.FirstOrDefault(o => o != null && o.name == name);
		if (g == null)
		{
			Console.WriteLine(name + ": none");
			return;
		}
		Renderer r = g.renderer;
		TextMesh text = g.GetComponent<TextMesh>();
		// "hidden" appears only for a disabled renderer. The texture name prints empty when the
		// material has no texture.
		Console.WriteLine(name + ": " + (g.active ? "active" : "inactive") + ", position " + g.transform.position + ", local " + g.transform.localPosition
			+ ", euler " + g.transform.rotation.eulerAngles + (r == null ? "" : (r.enabled ? "" : ", hidden") + ", texture " + r.sharedMaterial.mainTexture?.name)
			+ (text == null ? "" : ", text " + text.text));
	}

	// An object at x, y, z from its parent (or the world), with a box collider of size w, h, d where w is given.
	static GameObject Make(string name, GameObject parent, float x, float y, float z, float w = 0, float h = 0, float d = 0.1f)
	{
		var g = new GameObject(name);
		// With no parent the object is a root, so its local position is its world position.
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		// A collider is added only for a positive width. For example, Goal gets a 4.8 × 3.2 × 1
		// box centred at z 3.
		if (w > 0)
			g.AddComponent<Collider>().size = new Vector3(w, h, d);
		built.Add(g);
		return g;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, float z)
	{
		// At the stub camera's 100 pixels a unit around the screen's middle, the 0.8 × 0.4 box is
		// 80 × 40 pixels. buttonPlay at (0, -0.6) covers around screen point (240, 100).
		GameObject g = Make(name, parent, x, y, z, 0.8f, 0.4f);
		g.AddComponent<Renderer>();
		g.AddComponent<Animation>();
		return g;
	}

	static Texture2D[] Textures(params string[] names) { return names.Select(n => new Texture2D { name = n }).ToArray(); }
	/// <summary>
	/// For example, ("balls", 6) gives balls0 to balls5.
	/// </summary>
	static Texture2D[] Textures(string name, int count) { return Textures(Enumerable.Range(0, count).Select(i => name + i).ToArray()); }

	static AudioSource Sound(GameObject g, string clip)
	{
		AudioSource a = g.AddComponent<AudioSource>();
		a.clip = new AudioClip { name = clip };
		return a;
	}

	/// <summary>
	/// The stub Animation passes number to a method taking an int and reference to any other
	/// one-parameter method.
	/// </summary>
	static AnimationEvent Event(float time, string function, int number = 0, UnityEngine.Object reference = null)
	{
		return new AnimationEvent { time = time, functionName = function, intParameter = number, objectReferenceParameter = reference };
	}

	/// <summary>
	/// AddClip renames the clip to name, so after it is assigned to a.clip, a bare Play() plays it
	/// under that name.
	/// </summary>
	static AnimationClip Clip(Animation a, string name, float length, WrapMode mode, params AnimationEvent[] events)
	{
		var clip = new AnimationClip { length = length, wrapMode = mode };
		foreach (AnimationEvent e in events)
			clip.AddEvent(e);
		a.AddClip(clip, name);
		return clip;
	}

	// README gives the screen points of the buttons in both levels.
	static void Menu()
	{
		built.Clear();
		GameObject cam = Make("UICamera", null, 0, 0, 0);
		// Camera.main looks for this tag and takes the tagged object's Camera.
		cam.tag = "MainCamera";
		Mainmenu menu = cam.AddComponent<Mainmenu>();
		menu.UICamera = cam.AddComponent<Camera>();
		cam.AddComponent<CameraShake>();
		cam.AddComponent<iPhoneDeviceSettings>();
		cam.AddComponent<Game_escape>();
		Make("FadeIn", cam, 0, 0, 0.5f);
		Animation intro = cam.AddComponent<Animation>();
		// A 14 s clip that runs once. Each event calls the named method on the camera's scripts in
		// the frame its time is passed.
		intro.clip = Clip(intro, "animMainMenuCamera", 14, WrapMode.Once, Event(0.5f, "StartMusic"), Event(2, "AnimateLogo"), Event(4, "PulseLogo"),
			Event(5, "AnimatePlayButton"), Event(6, "AnimateOptionsButton"), Event(7, "AnimateGameCenterButton"), Event(8, "DestroyFadeInPlane"));
		intro.Play();
		menu.music = Sound(Make("Music", null, 0, 0, 0), "menuMusic");
		menu.logo = Make("logo", null, 0, 0.8f, 2);
		menu.logo.AddComponent<Animation>();
		Sound(menu.logo, "logoSound");
		menu.playButton = Button("buttonPlay", null, 0, -0.6f, 2);
		menu.optionsButton = Button("buttonOptions", null, -1.2f, -1, 2);
		menu.gameCenterButton = Button("buttonGameCenter", null, 1.2f, -1, 2);

		// The panel's box is at z 1, while its buttons sit at local z -0.2, which is world z 0.8.
		// Since raycasts keep the nearest box, a touch on a button hits the button rather than the
		// panel.
		GameObject options = menu.optionsMenu = Make("optionsMenu", null, 0, 0, 1, 4.8f, 3.2f);
		OptionsManager manager = options.AddComponent<OptionsManager>();
		Texture2D[] textures = Textures("onNormal", "onActive", "offNormal", "offActive");
		manager.texOnNormal = textures[0];
		manager.texOnActive = textures[1];
		manager.texOffNormal = textures[2];
		manager.texOffActive = textures[3];
		manager.vibrationOnButton = Button("buttonVibrationOn", options, 0.6f, 0.8f, -0.2f).renderer;
		manager.vibrationOffButton = Button("buttonVibrationOff", options, 1.6f, 0.8f, -0.2f).renderer;
		manager.countdownOnButton = Button("buttonCountdownOn", options, 0.6f, 0.2f, -0.2f).renderer;
		manager.countdownOffButton = Button("buttonCountdownOff", options, 1.6f, 0.2f, -0.2f).renderer;
		Button("buttonOK", options, 1.6f, -0.3f, -0.2f);
		Make("Gloves", options, -1.9f, -0.95f, -0.2f, 0.6f, 0.6f);
		// Inactive: Find skips it and its children, and its OptionsManager gets no Awake or Start
		// until it is activated.
		options.active = false;
	}

	static void Game()
	{
		built.Clear();
		GameObject cam = Make("Main Camera", null, 0, 0, 0);
		cam.tag = "MainCamera";
		Camera camera = cam.AddComponent<Camera>();
		cam.AddComponent<CameraShake>();
		cam.AddComponent<Game_escape>();
		UITouchControls touch = cam.AddComponent<UITouchControls>();
		touch.rayCamera = camera;
		// Each button row is laid out by the Menu overload below.
		touch.pauseMenu = Menu("pauseMenu", "ResumeButton", "RestartButton", "MenuButton");
		Make("PauseButton", null, 2.1f, 1.3f, 1, 0.4f, 0.4f);
		GameObject ui = Make("UI", null, 0, 0, 1);
		foreach (string plane in new[] { "SavedPlane", "GoalPlane", "OutPlane" })
			Make(plane, ui, 0, 0.5f, 0).AddComponent<Animation>();

		GameObject balls = Make("BallsUI", null, -1.8f, 1.4f, 1);
		balls.AddComponent<Renderer>();
		UIBallController ballsUI = balls.AddComponent<UIBallController>();
		ballsUI.ballsUI = balls;
		ballsUI.ballTextures = Textures("balls", 6);
		ballsUI.gameOverMenu = Menu("gameOverMenu", "RestartButton", "MenuButton");
		GameObject bar = Make("MultiplierBar", null, 1.8f, 1.4f, 1);
		bar.AddComponent<Renderer>();
		UIMultiplierController multiplier = bar.AddComponent<UIMultiplierController>();
		multiplier.multiplierUI = bar;
		multiplier.multiplierTextures = Textures("x1", "x2", "x3", "x4", "x5", "x10");
		GameObject score = Make("Score", null, 0, 1.4f, 1);
		score.AddComponent<TextMesh>().text = "0";
		ScoreController scoreController = score.AddComponent<ScoreController>();
		scoreController.scoreMultiplier = 1;
		scoreController.gainedScoreText = Make("GainedScore", null, 0, 1.1f, 1).AddComponent<TextMesh>();

		GameObject shooter = Make("Shooter", null, 0, 0, 30);
		Animation kick = shooter.AddComponent<Animation>();
		kick.clip = Clip(kick, "angry", 1, WrapMode.Once, Event(0, "UpdateAnimation"));
		// A looping 2 s clip whose three events fire again in every loop.
		Clip(kick, "animKick", 2, WrapMode.Loop, Event(0.2f, "ShowBall"), Event(1, "ShootOnce"), Event(1.05f, "HideBall"));
		Shot shot = shooter.AddComponent<Shot>();
		shot.animationTarget = kick;
		shot.speed = 28;
		shot.swerveRange = new Vector2(0.5f, 6);
		// shot.ball is the inactive template built by Ball.
		shot.ball = Ball();
		// Local z -1 under the Shooter at z 30, so world z 29, where the shadow also sits.
		GameObject kickBall = Make("KickBall", shooter, 0, 0, -1);
		kickBall.AddComponent<Renderer>().enabled = false;
		shot.instantiateTransform = kickBall.transform;
		shot.ballShadow = Make("BallShadow", null, 0, -1.95f, 29).AddComponent<FollowTarget>();

		GameObject countdown = Make("Countdown", null, 0, 0, 2);
		countdown.AddComponent<Renderer>();
		CountdownMethods count = countdown.AddComponent<CountdownMethods>();
		count.countdownTextures = Textures("count3", "count2", "count1");
		count.shooterAnimation = kick;
		Animation countAnimation = countdown.AddComponent<Animation>();
		// SetTextureTo receives 0, 1 and 2, the indexes of count3, count2 and count1. PlayAudio
		// receives the whistle clip as its reference parameter.
		countAnimation.clip = Clip(countAnimation, "animCountdown", 3.5f, WrapMode.Once, Event(0, "SetTextureTo", 0), Event(1, "SetTextureTo", 1),
			Event(2, "SetTextureTo", 2), Event(3, "PlayAudio", 0, new AudioClip { name = "whistle" }), Event(3.2f, "SetToDone"));

		GameObject gloves = Make("Gloves", null, 0, 0, 5);
		GloveControls controls = gloves.AddComponent<GloveControls>();
		controls.yLimit = -1.2f;
		// Both gloves are named "Glove", so finding by name yields the left one, which is made
		// first.
		controls.gloveLeft = Make("Glove", gloves, -0.3f, 0, 0, 0.6f, 0.6f, 1).transform;
		controls.gloveRight = Make("Glove", gloves, 0.3f, 0, 0, 0.6f, 0.6f, 1).transform;
		controls.gloveLeft.gameObject.AddComponent<Animation>();
		controls.gloveRight.gameObject.AddComponent<Animation>();
		controls.glovesTarget = Make("GlovesTarget", null, 0, 1.4f, 1).transform;
		Make("Goal", null, 0, 0, 3, 4.8f, 3.2f, 1);
		// A 100 × 100 trigger at z 1.7, so a body crossing that depth reports OnTriggerEnter
		// rather than bouncing.
		Make("Out", null, 0, 0, 1.7f, 100, 100, 1).collider.isTrigger = true;
		// A 20 × 1 × 40 box, so its top is at y -2.0 and it spans z from -5 to 35.
		Make("Ground", null, 0, -2.5f, 15, 20, 1, 40);

		// One Material is shared by the three flags. A change through sharedMaterial shows on all
		// of them, while renderer.material gives one flag its own copy.
		var flagMaterial = new Material();
		for (int i = 0; i < 3; i++)
		{
			// x = 2i - 2 places the flags at -2, 0 and 2.
			GameObject flag = Make("Flag" + i, null, 2 * i - 2, 2, 40);
			flag.tag = "Flag";
			flag.AddComponent<Renderer>().sharedMaterial = flagMaterial;
		}
		Make("Flags", null, 0, 0, 40).AddComponent<FlagManager>().flagTextures = Textures("flag", 4);
	}

	// Inactive, its buttons one under another across the screen's middle.
	static GameObject Menu(string name, params string[] buttons)
	{
		GameObject menu = Make(name, null, 0, 0, 0.5f);
		for (int i = 0; i < buttons.Length; i++)
			Make(buttons[i], menu, 0, 0.4f - 0.4f * i, 0, 1.2f, 0.3f);
		menu.active = false;
		return menu;
	}

	/// <summary>
	/// A template: the ball and its crack stay inactive, so physics and scripts ignore them until a
	/// clone is made active.
	/// </summary>
	static GameObject Ball()
	{
		GameObject crack = Make("GlassCrack", null, 0, 0, 0);
		crack.AddComponent<Renderer>();
		crack.active = false;
		GameObject ball = Make("Ball", null, 0, 0, 0, 0.2f, 0.2f, 0.2f);
		BallController controller = ball.AddComponent<BallController>();
		controller.swerveAmount = 2;
		controller.glassCrack = new[] { crack };
		controller.gloveSound = new AudioClip { name = "gloveSound" };
		controller.glassSound = new AudioClip { name = "glassSound" };
		controller.ballSound = Sound(ball, "ballSound").clip;
		// With a Rigidbody, an active clone falls and collides in each 0.02 s physics step.
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Renderer>();
		ball.active = false;
		return ball;
	}
}

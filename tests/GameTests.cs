/*
 * Tests the game scripts by loading a scene, stepping the clock in 60th-of-a-second frames with
 * Time.Run, feeding touches and keys through Input, and then checking object state, textures and
 * the lines the scripts write to Console. The constructor resets the shared static flags before
 * every test, and output captures the log so that Count can check how many times an event fired.
 * Every scene check follows Load, which runs one frame so the new scene's objects exist before
 * GameObject.Find looks for them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the scripts keep static state.
public class GameTests
{
	/// <summary>
	/// Holds every Console line written since this instance's constructor. xUnit builds a new
	/// instance for each test, so Count only sees lines from the current test.
	/// </summary>
	StringWriter output = new StringWriter();

	/// <summary>
	/// Pause and game over set timeScale to 0, and the options persist as statics, so each test
	/// starts from the defaults: vibration and countdown on, gloves not centred, countdown not
	/// done.
	/// </summary>
	public GameTests()
	{
		Program.Register();
		Console.SetOut(output);
		Time.timeScale = 1;
		Application.hasQuit = false;
		OptionsManager.isVibration = OptionsManager.isCountdown = true;
		OptionsManager.isGloveCentered = CountdownMethods.isDone = false;
	}

	static void Load(string level) { Application.LoadLevel(level); Time.Run(1 / 60f); }
	/// <summary>
	/// Steps frames until done() holds, up to 1200 frames (20 seconds of game time). It never fails
	/// on its own, so the assertion after it catches a timeout.
	/// </summary>
	static void Until(Func<bool> done) { for (int i = 0; i < 1200 && !done(); i++) Time.Run(1 / 60f); }
	static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	/// <summary>
	/// Returns null when the material has no main texture, which the flag test relies on before the
	/// first frame appears.
	/// </summary>
	static string Texture(string name) { return GameObject.Find(name).renderer.sharedMaterial.mainTexture?.name; }
	/// <summary>
	/// Counts matching lines, not occurrences, so a line that names the text twice still counts
	/// once.
	/// </summary>
	int Count(string text) { return output.ToString().Split('\n').Count(l => l.Contains(text)); }

	static string OptionTextures() { return string.Join(" ", new[] { "VibrationOn", "VibrationOff", "CountdownOn", "CountdownOff" }.Select(b => Texture("button" + b))); }

	/// <summary>
	/// The touch lasts exactly one frame and is then cleared, so scripts see it in a single Update.
	/// A double tap is a tapCount of 2 within that frame.
	/// </summary>
	static void Touch(float x, float y, int taps = 1, TouchPhase phase = TouchPhase.Moved)
	{
		Input.touches = new[] { new Touch { position = new Vector2(x, y), tapCount = taps, phase = phase } };
		Time.Run(1 / 60f);
		Input.touches = new Touch[0];
	}

	// The game with its shots made plain: straight, rising at 3.
	static Shot PlainShots()
	{
		// With the countdown off, the shooter starts during the load frame, as the countdown test
		// shows.
		OptionsManager.isCountdown = false;
		Load("GameScene");
		Shot shot = Get<Shot>("Shooter");
		shot.swerveRange = new Vector2(0, 3);
		shot.ball.GetComponent<BallController>().swerveAmount = 0;
		return shot;
	}

	[Fact]
	public void MenuIntroRunsEachKeyframeOnceAndSkips()
	{
		// Both flags are set true first, so the assertion proves the menu turned them off.
		Screen.autorotateToPortrait = Screen.autorotateToLandscapeRight = true;
		Load("MenuScene");
		Assert.False(Screen.autorotateToPortrait || Screen.autorotateToLandscapeRight);
		Assert.Equal(-1, Screen.sleepTimeout);
		AnimationState intro = Get<Animation>("UICamera")["animMainMenuCamera"];
		AudioSource music = Get<AudioSource>("Music");
		// A double tap after 3 seconds skips the intro. One second later the intro is past 12 s
		// and the music past 520000 samples, although only about 4 s have passed.
		Time.Run(3);
		Touch(100, 100, 2);
		Time.Run(1);
		Assert.True(intro.time > 12 && music.timeSamples > 520000);
		// Each keyframe event is logged exactly once, even the ones the skip jumped over.
		foreach (string line in new[] { "menuMusic", "animMenuLogo", "logoSound", "Pulse", "PlayButton", "OptionsButton", "GameCenterButton" })
			Assert.Equal(1, Count(line));
		Assert.Null(GameObject.Find("FadeIn"));
		int samples = music.timeSamples;
		// A second double tap after the skip must not restart the music.
		Touch(100, 100, 2);
		Assert.True(music.timeSamples > samples);

		Load("MenuScene");
		intro = Get<Animation>("UICamera")["animMainMenuCamera"];
		// A single tap does not skip, so the intro time keeps pace with real time.
		Touch(100, 100);
		Time.Run(10.8f);
		Assert.InRange(intro.time, 10.7, 11);
		Time.Run(0.3f);
		Assert.True(intro.time > 12);
	}

	[Fact]
	public void MenuOptionsSetTheirTexturesAndPlayLoadsTheGame()
	{
		Load("MenuScene");
		Time.Run(1);
		// Opens the options menu. The taps at x 400 and then x 300 turn both options off and then
		// on, and the button textures mirror each state.
		Touch(120, 60);
		Time.Run(0.1f);
		Touch(400, 240);
		Touch(400, 180);
		Time.Run(0.1f);
		Assert.False(OptionsManager.isVibration || OptionsManager.isCountdown);
		Assert.Equal("onNormal offActive onNormal offActive", OptionTextures());
		Touch(300, 240);
		Touch(300, 180);
		Time.Run(0.1f);
		Assert.True(OptionsManager.isVibration && OptionsManager.isCountdown);
		Assert.Equal("onActive offNormal onActive offNormal", OptionTextures());
		// Closes the options menu, and the tap at (240, 100) then loads level 1 on the next frame.
		Touch(400, 130);
		Assert.Null(GameObject.Find("optionsMenu"));
		Touch(240, 100);
		Time.Run(1 / 60f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void GloveSliderIsKeptInRangeAndPlacesTheGloves()
	{
		foreach (bool centred in new[] { false, true })
		{
			Load("MenuScene");
			Time.Run(1);
			Touch(120, 60);
			// Whatever the touch height, the gloves stay within -1.27 to -0.85. The last touch, 40
			// or 90, decides the centred flag and the glove height in the game.
			foreach (float y in centred ? new[] { 65f, 40 } : new[] { 65f, 40, 20, 50, 75, 90 })
			{
				Touch(50, y);
				Assert.InRange(Get<Transform>("Gloves").localPosition.y, -1.27, -0.85);
			}
			Touch(400, 130);
			Assert.Equal(centred, OptionsManager.isGloveCentered);
			Load("GameScene");
			Assert.Equal(centred ? -0.2821016f : 0.6935802f, Get<GloveControls>("Gloves").gloveLeft.localPosition.y);
		}
	}

	[Fact]
	public void CountdownStartsTheShooterAtItsEndOrAtOnceWhenOff()
	{
		Load("GameScene");
		Time.Run(3);
		Assert.Equal("count1", Texture("Countdown"));
		Assert.False(CountdownMethods.isDone);
		// The shooter does not start until the countdown ends, between 3 and 3.5 seconds.
		Assert.Equal(0, Count("Shooter plays angry"));
		Time.Run(0.5f);
		Assert.True(CountdownMethods.isDone);
		Assert.Equal(1, Count("Shooter plays angry"));

		CountdownMethods.isDone = false;
		OptionsManager.isCountdown = false;
		Load("GameScene");
		Assert.True(CountdownMethods.isDone);
		// The count reaches 2 because output keeps the first load's line.
		Assert.Equal(2, Count("Shooter plays angry"));
	}

	[Fact]
	public void ShotsSpeedUpAndTheShadowFollowsTheNewestBall()
	{
		Shot shot = PlainShots();
		// With Goal and Out switched off, balls are not removed by a goal or an out, so each
		// shot's ball simply runs on. The speed is still 30 at the fifth shot and becomes 32 at
		// the sixth.
		GameObject.Find("Goal").active = GameObject.Find("Out").active = false;
		Until(() => shot.loopCounter == 1);
		Assert.Equal(30, shot.speed);
		GameObject first = GameObject.Find("Ball(Clone)");
		Until(() => shot.loopCounter == 2);
		Time.Run(1 / 60f);
		Assert.NotEqual(first.transform, shot.ballShadow.target);
		Assert.Equal(shot.ballShadow.target.position.z, shot.ballShadow.transform.position.z);
		Time.Run(0.9f);
		// The test compares with != rather than Assert.NotNull, because a destroyed object only
		// reads as null through the == operator.
		Assert.True(first != null);
		Time.Run(0.2f);
		Assert.True(first == null);
		Until(() => shot.loopCounter == 5);
		Assert.Equal(30, shot.speed);
		Until(() => shot.loopCounter == 6);
		Assert.Equal(32, shot.speed);
	}

	[Fact]
	public void SavesScoreWithTheMultiplierUpToTen()
	{
		// Centred gloves and the touch at (270, 122) put the gloves in the path of the straight
		// shot, so each shot is saved.
		OptionsManager.isGloveCentered = true;
		Shot shot = PlainShots();
		Touch(270, 122);
		ScoreController score = Get<ScoreController>("Score");
		// Multipliers 1, 10 and 0 gain 50, 500 and 50, and the multiplier then becomes 2, 10 and
		// 1. The gain text appears only when the multiplier is above zero, for example "+500 ( x10
		// )".
		foreach (int multiplier in new[] { 1, 10, 0 })
		{
			score.scoreMultiplier = multiplier;
			int before = score.GetScore();
			Until(() => score.GetScore() != before);
			Assert.Equal(before + 50 * Math.Max(multiplier, 1), score.GetScore());
			if (multiplier > 0)
				Assert.Equal("+" + 50 * multiplier + " ( x" + multiplier + " )", Get<TextMesh>("GainedScore").text);
			Assert.Equal(Math.Min(multiplier + 1, 10), score.scoreMultiplier);
		}
		Assert.Equal("x1", Texture("MultiplierBar"));
		Assert.Equal(3, Count("Glove plays animGloveWobble"));
	}

	[Fact]
	public void GoalsCostABallAndResetTheMultiplier()
	{
		// With the gloves left in place, the first shot scores a goal: 5 balls drop to 4, the
		// multiplier goes from 5 to 1, the camera shakes on the next frame, and vibration is
		// logged once.
		PlainShots();
		UIBallController balls = Get<UIBallController>("BallsUI");
		ScoreController score = Get<ScoreController>("Score");
		score.scoreMultiplier = 5;
		Get<UIMultiplierController>("MultiplierBar").SetMultiplier(5);
		Until(() => balls.currentBallCount == 4);
		Assert.Equal("balls4", Texture("BallsUI"));
		Assert.Equal(1, score.scoreMultiplier);
		Assert.Equal("x1", Texture("MultiplierBar"));
		Time.Run(1 / 60f);
		Assert.NotEqual(0, Get<Transform>("Main Camera").localPosition.x);
		Assert.Equal(1, Count("vibration"));
		OptionsManager.isVibration = false;
		Until(() => balls.currentBallCount == 3);
		Assert.Equal(1, Count("vibration"));
	}

	[Fact]
	public void BallOutScoresNothingAndCostsNoBall()
	{
		Shot shot = PlainShots();
		// Raising the spawn point to y 5 sends the ball out, which costs neither score nor a ball.
		shot.instantiateTransform.localPosition = new Vector3(0, 5, -1);
		Until(() => shot.loopCounter == 1);
		GameObject ball = GameObject.Find("Ball(Clone)");
		Until(() => ball == null);
		Assert.Equal(1, Count("OutPlane plays"));
		Assert.Equal(0, Get<ScoreController>("Score").GetScore());
		Assert.Equal(5, Get<UIBallController>("BallsUI").currentBallCount);
	}

	[Fact]
	public void GameIsOverTwoSecondsAfterTheLastBall()
	{
		Load("GameScene");
		UIBallController balls = Get<UIBallController>("BallsUI");
		// Removing 4 of the 5 balls leaves one, and the game goes on. Removing the last one ends
		// it between 1.9 and 2.1 seconds later, showing the menu, stopping time and logging one
		// interstitial.
		balls.RemoveBall(4);
		Time.Run(2.1f);
		Assert.NotNull(GameObject.Find("PauseButton"));
		balls.RemoveBall(1);
		Time.Run(1.9f);
		Assert.Equal(1, Time.timeScale);
		Time.Run(0.2f);
		Assert.Null(GameObject.Find("PauseButton"));
		Assert.NotNull(GameObject.Find("gameOverMenu"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Count("interstitial"));
	}

	[Fact]
	public void PauseResumeRestartAndMenu()
	{
		Load("GameScene");
		// The button at (450, 290) pauses. Then (240, 200) resumes, (240, 160) restarts (the log
		// shows a second GameScene load), and (240, 120) loads the menu, level 0. Each choice
		// restores timeScale to 1.
		Touch(450, 290);
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("pauseMenu"));
		Touch(240, 200);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("pauseMenu"));
		Touch(450, 290);
		Assert.Equal(1, Count("interstitial"));
		Touch(240, 160);
		Time.Run(1 / 60f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(2, Count("level GameScene loaded"));
		Touch(450, 290);
		Touch(240, 120);
		Time.Run(1 / 60f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void GlovesFollowAMovingFingerAboveTheirLimit()
	{
		Load("GameScene");
		Transform gloves = Get<Transform>("Gloves");
		Touch(240, 200);
		Assert.InRange(gloves.position.y, 0.35, 0.45);
		// A touch at y 10 clamps the gloves at -1.2. A stationary touch leaves them where they
		// are.
		Touch(240, 10);
		Assert.Equal(-1.2f, gloves.position.y);
		Touch(100, 250, 1, TouchPhase.Stationary);
		Assert.Equal(-1.2f, gloves.position.y);
	}

	[Fact]
	public void MultiplierBarMapsItsValues()
	{
		Load("GameScene");
		UIMultiplierController bar = Get<UIMultiplierController>("MultiplierBar");
		foreach (int value in new[] { 1, 3, 5, 10 })
		{
			bar.SetMultiplier(value);
			Assert.Equal("x" + value, Texture("MultiplierBar"));
		}
		// Seven maps to the x10 texture. Adding and removing work from the current value: 2+1=3,
		// 3-2=1, 1+9=10.
		bar.SetMultiplier(7);
		Assert.Equal("x10", Texture("MultiplierBar"));
		bar.SetMultiplier(2);
		bar.AddMultiplier(1);
		Assert.Equal("x3", Texture("MultiplierBar"));
		bar.RemoveMultiplier(2);
		Assert.Equal("x1", Texture("MultiplierBar"));
		bar.AddMultiplier(9);
		Assert.Equal("x10", Texture("MultiplierBar"));
	}

	[Fact]
	public void FlagsShareFramesThatChangeEveryDelayAndWrap()
	{
		Load("GameScene");
		Time.Run(0.45f);
		Assert.Null(Texture("Flag0"));
		string frames = "";
		// Over 140 frames (about 2.3 s), Flag0 and Flag2 always show the same frame. frames
		// records each change once, and a null texture adds nothing, because every string ends
		// with "".
		for (int i = 0; i < 140; i++)
		{
			Time.Run(1 / 60f);
			Assert.Equal(Texture("Flag0"), Texture("Flag2"));
			string frame = Texture("Flag0") ?? "";
			if (!frames.EndsWith(frame))
				frames += frame;
		}
		Assert.Equal("flag0flag1flag2flag3flag0", frames);
	}

	[Fact]
	public void EscapeQuitsHalfASecondLater()
	{
		Load("MenuScene");
		// Escape is held for one frame, and the game quits between 0.45 and 0.55 seconds later.
		Input.keys.Add(KeyCode.Escape);
		Time.Run(1 / 60f);
		Input.keys.Clear();
		Time.Run(0.45f);
		Assert.False(Application.hasQuit);
		Time.Run(0.1f);
		Assert.True(Application.hasQuit);
	}
}

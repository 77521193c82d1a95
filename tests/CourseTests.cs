/*
 * Tests the golf course scene in xUnit by sending it text commands and checking both scene state
 * and captured console output. The constructor redirects Console to a StringWriter, resets the
 * static state that tests change, and then loads the scene. Run sends each command to
 * CourseScene.Command and returns only the output added during that call. The static properties
 * read each singleton afresh, so they reach whatever scene is currently loaded. Parallel runs are
 * disabled at assembly level because every test shares Console, PlayerPrefs, Time.timeScale,
 * CourseController's statics and the scene singletons.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scene as the example does, PlayerPrefs cleared and time running, and
/// drives it with the example's commands; it reads what the scripts leave and what the stand-ins write.
/// </summary>
public class CourseTests
{
	StringWriter _out = new StringWriter();

	/// <summary>
	/// The output is redirected before the scene loads so that load-time lines such as "Ad loaded"
	/// are captured. Prefs, time scale and the ad texture are reset before Load, because earlier
	/// tests set firstTime, Hole0, a paused time scale and textures.
	/// </summary>
	public CourseTests()
	{
		Console.SetOut(_out);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		// This static outlives a scene load, and several tests set it to a square or wide texture.
		CourseController.m_adTexture = null;
		CourseScene.Load();
	}

	/// <summary>
	/// Instance is read on every use rather than cached, so after QuitButton loads a new scene the
	/// tests see the new controller (QuitButton_LoadsAFreshScene checks NotSame).
	/// </summary>
	static CourseController Course => CourseController.Instance;
	static Transform Ball => BallAttachmentController.Instance._BallTransform;
	static Transform Pivot => BallAttachmentController.Instance._Transform;
	static Camera Overview => Course._Center.GetComponentInChildren<Camera>();
	/// <summary>
	/// Holes are numbered from 1 here, so Hole(1) is _Holes[0]; the best score for that hole is
	/// stored under "Hole0".
	/// </summary>
	static HoleController Hole(int number) => Course._Holes[number - 1];

	/// <summary>Runs the commands and gives back what they printed.</summary>
	string Run(params string[] commands)
	{
		// The offset is taken before any command runs. If loading printed 40 characters and the
		// commands print 12 more, only those 12 are returned.
		int from = _out.GetStringBuilder().Length;
		foreach (string command in commands)
		{
			CourseScene.Command(command);
		}
		return _out.ToString().Substring(from);
	}

	/// <summary>A player who has started before and seen the tutorial, at hole 1's tee.</summary>
	void AtTee(int hole = 1)
	{
		// With firstTime set, pressStart opens the selection instead of going straight to the tee.
		// With Tutorial set, no tutorial panel swallows the hits.
		PlayerPrefs.SetInt("firstTime", 1);
		PlayerPrefs.SetInt("Tutorial", 1);
		Run("pressStart");
		// Presses RightButton hole - 1 times, so AtTee(18) presses it 17 times from hole 1.
		for (int i = 1; i < hole; i++)
		{
			Run("RightButton");
		}
		// In the selection this button moves to the tee; it does not hit the ball.
		Run("HitBallButton");
	}

	/// <summary>
	/// Gives the point in the tee's direction from the origin at distance Radius + 0.5, which is
	/// where a ball at rest lies (see the magnitude check in BallInPlay).
	/// </summary>
	static Vector3 OnTee(int hole) => Hole(hole)._Start.position.normalized * (CourseScene.Radius + 0.5f);

	/// <summary>
	/// The default tolerance of 0.01 is a straight-line distance in world units.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) < within, $"expected {expected}, was {actual}");
	}

	/// <summary>
	/// The default is ±0.5 inclusive, and it suits power values and orthographic sizes.
	/// </summary>
	static void Near(float expected, float actual, float within = 0.5f)
	{
		Assert.InRange(actual, expected - within, expected + within);
	}

	[Fact]
	public void MainMenu_ZoomsInFromTheStart_AndGotoMainMenuLeavesAHole()
	{
		Assert.True(Course._MainPanel.activeSelf);
		// The overview camera starts at size 1000. It is near 800 after one second and between 290
		// and 300 after five.
		Near(1000f, Overview.orthographicSize);
		Run("wait 1");
		Near(800f, Overview.orthographicSize, 1f);
		Run("wait 4");
		Assert.InRange(Overview.orthographicSize, 290f, 300f);

		AtTee();
		string printed = Run("gotoMainMenu");
		Assert.True(Course._MainPanel.activeSelf);
		Assert.False(Course._GamePanel.activeSelf || Course._MenuPanel.activeSelf || Course._SelectionPanel.activeSelf);
		Near(1000f, Overview.orthographicSize);
		Assert.Contains("Ad loaded", printed);
		Assert.Contains("banner: Standard", printed);
		Assert.Contains("t=screenview&cd=MainMenu", printed);
	}

	[Fact]
	public void PressStart_SelectsHole1()
	{
		PlayerPrefs.SetInt("firstTime", 1);
		string printed = Run("pressStart");
		Assert.True(Course._SelectionPanel.activeSelf);
		// There is no "Hole0" key yet, so Best shows N/A.
		Assert.Equal("Hole 1 - 2\nBest - N/A", Course._HoleLabel.text);
		Assert.Equal("Hits: 0", Course._HitsLabel.text);
		Near(OnTee(1), Ball.position);
		Near(Hole(1)._End.position, Course._SelectionRing.position);
		Assert.Contains("banner: Large", printed);
		Run("wait 1");
		// After one second the centre has turned to the end marker's local rotation.
		Near(Hole(1)._End.localRotation.eulerAngles, Course._Center.localRotation.eulerAngles, 0.1f);
	}

	[Fact]
	public void FirstStart_GoesStraightToTheTee_AndTheNextDoesNot()
	{
		Run("pressStart");
		Assert.True(Course._GamePanel.activeSelf);
		// The first start writes firstTime itself, which is why the second pressStart stops at the
		// selection.
		Assert.Equal(1, PlayerPrefs.GetInt("firstTime"));
		Run("gotoMainMenu", "pressStart");
		Assert.True(Course._SelectionPanel.activeSelf);
		Assert.False(Course._GamePanel.activeSelf);
	}

	[Fact]
	public void LeftAndRight_ChooseTheHole_WrappingBothWays()
	{
		PlayerPrefs.SetInt("firstTime", 1);
		Run("pressStart", "wait 1.1", "RightButton");
		Assert.StartsWith("Hole 2 - ", Course._HoleLabel.text);
		Near(OnTee(2), Ball.position);
		Near(Hole(2)._End.position, Course._SelectionRing.position);
		Run("wait 0.25");
		// After a hole change the size is about 200 at 0.25 s and about 150 by 1.05 s.
		Near(200f, Overview.orthographicSize, 1f);
		Run("wait 0.8");
		Near(150f, Overview.orthographicSize, 1f);
		// From hole 2, two presses go 2 → 1 → 18, and one more goes 18 → 1.
		Run("LeftButton", "LeftButton");
		Assert.StartsWith("Hole 18 - ", Course._HoleLabel.text);
		Near(OnTee(18), Ball.position);
		Run("RightButton");
		Assert.StartsWith("Hole 1 - ", Course._HoleLabel.text);
	}

	[Fact]
	public void HitBallButton_InTheSelection_GoesToTheTee()
	{
		AtTee();
		Assert.True(Course._GamePanel.activeSelf && Course._GamePowerPanel.activeSelf && Course._GameDirectionPanel.activeSelf && Course._Arrow.activeSelf);
		// At the tee the centre is turned off. The pivot sits on the ball with its up pointing
		// away from the origin, the ball is held kinematic, and power starts at 1.
		Assert.False(Course._Center.gameObject.activeSelf);
		Near(Ball.position, Pivot.position);
		Near(Ball.position.normalized, Pivot.up);
		Assert.True(BallAttachmentController.Instance._BallRigidBody.isKinematic);
		Assert.Equal(1f, Course._PowerValue);
	}

	[Fact]
	public void Tutorial_ShowsThreePanels_IgnoresHitAndPause_ThenNeverAgain()
	{
		Run("pressStart");
		Assert.True(Course._TutorialObject0.activeSelf);
		// Both commands are ignored while tutorial panel 0 is up: the hit count stays 0 and no
		// menu opens.
		Run("HitBallButton", "MenuButton");
		Assert.Equal("Hits: 0", Course._HitsLabel.text);
		Assert.False(Course._MenuPanel.activeSelf);
		// Each tutorial panel lasts about three seconds, so 3.1, 6.1 and 9.1 seconds fall inside
		// panels 1 and 2 and then after the last.
		Run("wait 3.1");
		Assert.True(Course._TutorialObject1.activeSelf && !Course._TutorialObject0.activeSelf);
		Run("wait 3");
		Assert.True(Course._TutorialObject2.activeSelf && !Course._TutorialObject1.activeSelf);
		Run("wait 3");
		Assert.False(Course._TutorialObject2.activeSelf);
		Assert.True(Course._Arrow.activeSelf);
		Run("gotoMainMenu", "pressStart", "HitBallButton");
		Assert.False(Course._TutorialObject0.activeSelf);
	}

	[Fact]
	public void PowerMeter_RisesTo100_FallsTo1_AndRisesAgain()
	{
		AtTee();
		Run("wait 1");
		// Power rises from 1 at 30 per second, so after one second it is 31 and the bar shows
		// power / 100 = 0.31.
		Near(31f, Course._PowerValue);
		Near(0.31f, Course._PowerBar.value, 0.01f);
		Run("wait 3");
		// Power reaches 100 at 3.3 s and then falls at the same rate: at 4 s it is 100 - 0.7 × 30
		// = 79.
		Near(100f - 0.7f * 30f, Course._PowerValue);
		Run("wait 3");
		// Power falls back to 1 at 6.6 s and rises again: at 7 s it is 1 + 0.4 × 30 = 13, checked
		// within 1.5.
		Near(1f + 0.4f * 30f, Course._PowerValue, 1.5f);
	}

	[Fact]
	public void Drag_TurnsThePivot_AndTheArrowFollowsAndBobs()
	{
		AtTee();
		Run("wait 0.1");
		Vector3 forward = Pivot.forward;
		Run("drag 60");
		// A drag of 60 turns the pivot's forward by 10°. The dot product is clamped so that
		// rounding just past ±1 cannot make Acos return NaN.
		Near(10f, MathF.Acos(Math.Clamp(Vector3.Dot(forward, Pivot.forward), -1f, 1f)) * 180f / MathF.PI, 0.1f);
		Vector3 arrowOffset = Course._Arrow.transform.position - Pivot.position;
		Run("wait 0.5");
		// The arrow's up is the pivot's up turned 90° about the pivot's own z axis.
		Near((Pivot.rotation * Quaternion.Euler(0f, 0f, 90f)) * Vector3.up, Course._Arrow.transform.up);
		// Over half a second the arrow has moved about 2.5 down on world y relative to the pivot,
		// which is the bob.
		Near(new Vector3(0f, -2.5f, 0f), Course._Arrow.transform.position - Pivot.position - arrowOffset, 0.15f);
	}

	[Fact]
	public void HitBallButton_AtTheTee_HitsAlongThePivotWithThePower()
	{
		AtTee();
		Run("wait 0.5");
		float power = Course._PowerValue;
		string printed = Run("HitBallButton");
		Assert.Equal("Hits: 1", Course._HitsLabel.text);
		Assert.Contains("sound: Hit", printed);
		// The launch velocity equals the pivot's forward times the power read just before the hit.
		Near(Pivot.forward * power, BallAttachmentController.Instance._BallRigidBody.velocity);
		Assert.False(Course._GamePowerPanel.activeSelf || Course._GameDirectionPanel.activeSelf || Course._Arrow.activeSelf);
	}

	[Fact]
	public void BallInPlay_RollsToRest_ThenTheTeePanelsComeBackWhereItLies()
	{
		AtTee();
		Run("wait 0.3", "HitBallButton", "wait 0.5");
		// While rolling, the ball keeps the rest distance from the origin, has left the tee by
		// more than 1, and carries the pivot along with it.
		Near(CourseScene.Radius + 0.5f, Ball.position.magnitude, 0.05f);
		Assert.True(Vector3.Distance(OnTee(1), Ball.position) > 1f);
		Near(Ball.position, Pivot.position);
		Near(Ball.position.normalized, Pivot.up, 0.02f);
		Assert.False(Course._GamePowerPanel.activeSelf);
		Run("wait 3");
		Assert.True(Course._GamePowerPanel.activeSelf && Course._Arrow.activeSelf);
		// Once play returns, the spot where the ball lies is recorded.
		Assert.Equal(Ball.position, Course._LastPosition);
	}

	[Fact]
	public void Contact_PlaysTheHitSound_OnlyWhenNoneIsPlaying()
	{
		AtTee();
		// Splitting on the sound name and skipping the first piece counts its occurrences: exactly
		// one in the hit and the 0.1 s after, so contact during the hit sound adds none.
		Assert.Single(Run("HitBallButton", "wait 0.1").Split("sound: Hit").Skip(1));
		// Lifting the ball 2 above the surface makes it land again after the first sound has
		// ended.
		Ball.position = Ball.position.normalized * (CourseScene.Radius + 2f);
		Assert.Contains("sound: Hit", Run("wait 0.3"));
	}

	[Fact]
	public void NineHits_PutTheBallInTheCup()
	{
		AtTee();
		for (int i = 0; i < 9; i++)
		{
			// Each hit from here is taken at the power reached after 1.55 s. Nine of these hole
			// hole 1.
			Run("HitBallButton", "wait 1.55");
		}
		Assert.Equal("Hole In\n9 Hits\n\nTap To\nContinue", Course._InfoLabel.text);
		Near(Hole(1)._End.position, Ball.position);
	}

	[Fact]
	public void Holed_InOne_ShowsIt_KeepsTheBest_AndShowsAnAd()
	{
		AtTee();
		// One second of meter gives about 31 power, which from hole 1's tee holes in one.
		string printed = Run("wait 1", "HitBallButton", "wait 3");
		Assert.Equal("Hole In One!\n\nTap To\nContinue", Course._InfoLabel.text);
		Assert.Equal(1, PlayerPrefs.GetInt("Hole0"));
		Assert.Contains("t=screenview&cd=InGoal", printed);
		// Only the order of the two sounds is checked.
		Assert.True(printed.IndexOf("sound: InGoal") < printed.IndexOf("sound: Applause"));
		Assert.Contains("Ad shown on screen", printed);
		Assert.True(Course.gameAdvert.activeSelf);
		Assert.False(Course._pause.activeSelf);
	}

	[Fact]
	public void Holed_InMoreHits_KeepsTheLowerBest()
	{
		// A stored best of 1 must survive a two-hit round.
		PlayerPrefs.SetInt("Hole0", 1);
		AtTee();
		Run("gotoMainMenu", "pressStart");
		Assert.Equal("Hole 1 - 2\nBest - 1 Hits", Course._HoleLabel.text);
		// The first HitBallButton only leaves the selection. The second hits at power 1, and the
		// third, after about 2.55 s of meter, holes the ball.
		string printed = Run("HitBallButton", "HitBallButton", "wait 1.55", "wait 1", "HitBallButton", "wait 3");
		Assert.Equal("Hole In\n2 Hits\n\nTap To\nContinue", Course._InfoLabel.text);
		Assert.Equal(1, PlayerPrefs.GetInt("Hole0"));
		Assert.Contains("sound: EagleHasLanded", printed);
	}

	[Fact]
	public void OutOfBounds_ThenTap_PutsTheBallBackWhereItWasHitFrom()
	{
		AtTee();
		// "IsOutOfBounds" raises the out-of-bounds state. "outOfBounds" is the tap that follows
		// it, and it is also used as the tap after holing.
		string printed = Run("wait 0.3", "HitBallButton", "wait 0.2", "IsOutOfBounds");
		Assert.Equal("Out\nOf\nBounds\n\nTap To\nContinue", Course._InfoLabel.text);
		Assert.Contains("sound: Ah", printed);
		Assert.False(Course._GamePowerPanel.activeSelf || Course._GameDirectionPanel.activeSelf || Course._pause.activeSelf);
		Run("outOfBounds");
		Near(OnTee(1), Ball.position);
		Assert.True(Course._GamePowerPanel.activeSelf && Course._pause.activeSelf);
	}

	[Fact]
	public void AnotherHolesCup_IsOutOfBounds()
	{
		AtTee();
		Run("HitBallButton");
		// While playing hole 1, reaching hole 2's cup counts as out of bounds.
		Ball.position = Hole(2)._End.position;
		Run("wait 0.1");
		Assert.StartsWith("Out\nOf\nBounds", Course._InfoLabel.text);
	}

	[Fact]
	public void Tap_AfterHoling_SelectsTheNextHole()
	{
		AtTee();
		Run("wait 1", "HitBallButton", "wait 3", "outOfBounds");
		Assert.True(Course._SelectionPanel.activeSelf);
		Assert.StartsWith("Hole 2 - ", Course._HoleLabel.text);
	}

	[Fact]
	public void Tap_AfterHole18_GoesToTheMainMenu()
	{
		AtTee(18);
		// Tapping after holing 18 leaves the selection and returns to the main menu.
		Run("wait 1", "HitBallButton", "wait 3", "outOfBounds");
		Assert.True(Course._MainPanel.activeSelf);
		Assert.False(Course._SelectionPanel.activeSelf);
	}

	[Fact]
	public void Pause_StopsTime_AndResumes_FromTheButtonTheBackgroundAndCourseOver()
	{
		AtTee();
		Run("MenuButton");
		Assert.True(Course._MenuPanel.activeSelf && !Course._GamePanel.activeSelf);
		float power = Course._PowerValue;
		Run("wait 1");
		// A frozen power value shows that time stopped while paused.
		Assert.Equal(power, Course._PowerValue);
		Run("MenuButton", "wait 0.5");
		Assert.True(Course._GamePanel.activeSelf && !Course._MenuPanel.activeSelf);
		Assert.NotEqual(power, Course._PowerValue);

		// "background" pauses play as MenuButton does, and the ball stays where it was for the
		// whole second.
		Run("HitBallButton", "wait 0.1", "background");
		Vector3 lying = Ball.position;
		Run("wait 1");
		Assert.True(Course._MenuPanel.activeSelf);
		Assert.Equal(lying, Ball.position);
		Run("MenuButton", "wait 4");
		Assert.True(Course._GamePowerPanel.activeSelf);

		// CourseOver shows "Game Over" on the info label and opens the menu panel.
		Run("CourseOver");
		Assert.Equal("Game Over", Course._InfoLabel.text);
		Assert.True(Course._MenuPanel.activeSelf);

		CourseController.m_adTexture = new Texture2D(128, 64);
		// With a wide texture set, a second "background" still leaves the menu open.
		Run("RestartButton", "HitBallButton", "wait 0.1", "background", "background");
		Assert.True(Course._MenuPanel.activeSelf);
	}

	[Fact]
	public void RestartButton_PutsTheBallBackOnTheTee()
	{
		AtTee();
		Run("wait 0.5", "HitBallButton", "wait 0.5", "RestartButton");
		Assert.Equal("Hits: 0", Course._HitsLabel.text);
		Near(OnTee(1), Ball.position);
		Assert.True(Course._GamePowerPanel.activeSelf);
	}

	[Fact]
	public void QuitButton_LoadsAFreshScene_WithTimeRunning()
	{
		AtTee();
		CourseController before = Course;
		Run("MenuButton", "QuitButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotSame(before, Course);
		Assert.True(Course._MainPanel.activeSelf);
		Assert.False(Course._GamePanel.activeSelf);
	}

	[Fact]
	public void Links_SendAnEvent_ThenOpenTheSiteOrTheStore()
	{
		string printed = Run("moreGames");
		// The analytics event is printed before the site is opened.
		Assert.True(printed.IndexOf("analytics: t=event&ec=MoreGamesButton&cd=Clicked&sc=end") < printed.IndexOf("open: http://m.studio.example"));
		Assert.Contains("open: amzn://apps/android?s=studiosample", Run("moreAps"));
		printed = Run("gotoMoreGamers");
		Assert.Contains("ec=MoreGamers", printed);
		Assert.Contains("open: http://m.studio.example", printed);
	}

	[Fact]
	public void GotoMoreGamers_WithATexture_OpensItsAddress()
	{
		CourseController.m_adTexture = new Texture2D(64, 64);
		CourseController.m_URLToOpen = "http://promo.example";
		// When a texture is set, gotoMoreGamers opens m_URLToOpen instead of the studio site.
		string printed = Run("gotoMoreGamers");
		Assert.Contains("open: http://promo.example", printed);
		Assert.DoesNotContain("m.studio.example", printed);
	}

	[Fact]
	public void Ads_LoadOnSelection_ShowOnHoling_AndLoadAgainWhenDismissed()
	{
		AtTee();
		Assert.Contains("Ad loaded", Run("gotoMainMenu", "pressStart"));
		string printed = Run("HitBallButton", "wait 1", "HitBallButton", "wait 3");
		Assert.True(printed.IndexOf("Ad shown on screen") < printed.IndexOf("Ad dismissed"));
		// "Ad loaded" is printed on the line directly before "Ad dismissed".
		Assert.Contains("Ad loaded\nAd dismissed", printed);
	}

	[Fact]
	public void CrossPromotion_SquareShowsOffTheSelection_WideOnIt()
	{
		Texture2D square = new Texture2D(64, 64), wide = new Texture2D(128, 64);
		CourseController.m_adTexture = wide;
		// On the main menu a wide texture is not applied and the banner is Standard; a square one
		// is applied within 0.1 s.
		Assert.Contains("banner: Standard", Run("wait 0.1"));
		Assert.Null(Course.mainMenuAd.mainTexture);
		CourseController.m_adTexture = square;
		Run("wait 0.1");
		Assert.Same(square, Course.mainMenuAd.mainTexture);

		AtTee();
		Run("gotoMainMenu", "pressStart");
		// On the selection the rule is reversed: Large banner, square texture ignored, wide
		// texture applied.
		Assert.Contains("banner: Large", Run("wait 0.1"));
		Assert.Null(Course.levelSelectAd.mainTexture);
		CourseController.m_adTexture = wide;
		Run("wait 0.1");
		Assert.Same(wide, Course.levelSelectAd.mainTexture);

		Run("HitBallButton", "MenuButton");
		Assert.Null(Course.pauseAd.mainTexture);
		CourseController.m_adTexture = square;
		// Toggling the pause off and on again makes the pause panel pick up the new square
		// texture.
		Run("MenuButton", "MenuButton");
		Assert.Same(square, Course.pauseAd.mainTexture);
		Run("MenuButton", "IsOutOfBounds", "wait 0.1");
		Assert.Same(square, Course.gameAd.mainTexture);
		CourseController.m_adTexture = wide;
		// Changing textures does not stop the next hole in one from being recorded.
		Run("outOfBounds", "wait 1", "HitBallButton", "wait 2");
		Assert.StartsWith("Hole In One!", Course._InfoLabel.text);
		Assert.Equal(1, PlayerPrefs.GetInt("Hole0"));
	}

	[Fact]
	public void Analytics_SendsEachScreensName()
	{
		string printed = Run("pressStart", "gotoMainMenu", "pressStart", "HitBallButton", "wait 9.1", "MenuButton", "MenuButton", "IsOutOfBounds");
		foreach (string screen in new[] { "Level0", "LevelSelect", "MainMenu", "pause", "unpause", "OutOfBounds" })
		{
			Assert.Contains("analytics: t=screenview&cd=" + screen + "\n", printed);
		}
	}

	[Fact]
	public void Chute_HidesTheBallForASecond_ThenSendsItOutOfTheExit()
	{
		AtTee(2);
		Run("wait 1", "HitBallButton");
		Transform exit = CourseScene.Chute.GetComponent<ChuteController>()._ExitTransform;
		string printed = "";
		// Steps in 0.02 s waits for at most 1.2 s until the ball is hidden, keeping the output.
		for (int frame = 0; frame < 60 && Ball.gameObject.activeSelf; frame++)
		{
			printed += Run("wait 0.02");
		}
		Assert.Contains("sound: InGoal", printed);
		float hidden = Time.time;
		// Steps single frames of 1/60 s, for at most two seconds, until the ball reappears about
		// one second after it vanished.
		for (int frame = 0; frame < 120 && !Ball.gameObject.activeSelf; frame++)
		{
			Player.Frame(1f / 60f);
		}
		Near(1f, Time.time - hidden, 0.05f);
		Near(exit.position, Ball.position);
		// The ball leaves at the exit's position, moving along its forward at speed 10.
		Near(exit.forward * 10f, BallAttachmentController.Instance._BallRigidBody.velocity);
	}

	[Fact]
	public void ClearSight_MakesTheWallBetweenCameraAndBallSeeThrough()
	{
		Assert.Equal(1f, CourseScene.Wall.GetComponent<Renderer>().material.color.a);
		AtTee();
		Run("wait 0.1");
		// Alpha is 1 before play and 0.8 once the tee camera looks at the ball through the wall.
		Assert.Equal(0.8f, CourseScene.Wall.GetComponent<Renderer>().material.color.a);
	}

	[Fact]
	public void HideObjects_HidesTheWallWhileItBlocks_AndShowsItAgain()
	{
		AtTee();
		Run("wait 0.1");
		Assert.False(CourseScene.Wall.GetComponent<MeshRenderer>().enabled);
		// A large drag turns the view away, the wall no longer blocks, and its renderer is turned
		// back on.
		Run("drag 1080", "wait 0.1");
		Assert.True(CourseScene.Wall.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void MenuCamera_TurnsOnce_ThenStops()
	{
		Run("wait 1");
		// The menu camera turns 20° about y per second, so after 19 more seconds it has passed
		// 360. The angle stops at 360 and the camera faces forward again.
		Near(Quaternion.Euler(0f, 20f, 0f) * Vector3.forward, CourseScene.MenuCamera.transform.forward, 0.02f);
		Run("wait 20");
		Assert.Equal(360f, CourseScene.MenuCamera._Angle);
		Near(Vector3.forward, CourseScene.MenuCamera.transform.forward);
	}

	[Fact]
	public void AnimationSpeed_IsSetOnEachStateAtStart()
	{
		// Every Windmill state runs at speed 2 as soon as the scene loads.
		Assert.All(CourseScene.Windmill.states, state => Assert.Equal(2f, state.speed));
	}
}

// The example: it plays the engine's part and no more. It builds the course's scene in code, as the
// engine loads a scene (no scene files, no art), registers it as scene 0 and loads it, then reads
// commands from standard input, one a line, and prints what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class CourseScene
{
	/// <summary>
	/// Planet radius: positions in Build are unit directions times Radius plus a height, and
	/// FromCup divides an arc length by it to get radians.
	/// </summary>
	public const float Radius = 100f;
	/// <summary>
	/// Layer numbers; their masks are 1 &lt;&lt; layer, which is 256 for Ground and 512 for Walls.
	/// </summary>
	const int Ground = 8, Walls = 9;

	/// <summary>
	/// Build runs again on each load of scene 0, so these static fields hold the newest scene's
	/// objects.
	/// </summary>
	public static GameObject Wall, Chute;
	public static MenuCameraController MenuCamera;
	public static Animation Windmill;
	static List<GameObject> _shown;
	static List<UILabel> _labels;

	public static void Main()
	{
		Load();
		Screen();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void Load()
	{
		// Register must come first, because Player.Load looks the builder up by index. The load
		// then runs Build, and only afterwards each script's Awake and Start.
		Player.Register(0, Build);
		Application.LoadLevel(0);
	}

	/// <summary>Runs one command: a course handler by name, `wait S`, `drag DX` or `background`.</summary>
	public static void Command(string line)
	{
		// Repeated spaces give no empty words. A blank line gives no words at all and returns
		// without an echo or a screen.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		Console.WriteLine("> " + line);
		// A missing or unreadable number leaves 0. The invariant culture always reads a dot as the
		// decimal point, so "wait 1.5" runs 90 frames.
		float.TryParse(words.Length > 1 ? words[1] : "", NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
		GameObject course = CourseController.Instance.gameObject;
		// DeclaredOnly leaves out inherited members such as StartCoroutine. The built-in words are
		// tested first, so they win over a method of the same name.
		MethodInfo handler = typeof(CourseController).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		if (words[0] == "wait")
		{
			Player.Run(number);
		}
		else if (words[0] == "drag")
		{
			// Only the x of the move is set. SendMessage reaches each script on the course object
			// that has an OnDrag method, private ones too.
			course.SendMessage("OnDrag", new DragGesture { DeltaMove = new Vector2(number, 0f) });
		}
		else if (words[0] == "background")
		{
			course.SendMessage("OnApplicationPause", true);
		}
		else if (handler != null && handler.GetParameters().All(p => p.ParameterType == typeof(GameObject)))
		{
			course.SendMessage(words[0], BallAttachmentController.Instance._BallTransform.gameObject);
		}
		else
		{
			Console.WriteLine("unknown command: " + line);
			return;
		}
		Screen();
	}

	/// <summary>
	/// Prints the names of listed panels that are active in the hierarchy, each listed label with
	/// non-empty text (line breaks shown as " / "), the power bar to two decimals while it is
	/// visible, and the ball's position. A panel whose own flag is on still drops out while a
	/// parent is off, as PauseButton does while GamePanel is hidden.
	/// </summary>
	static void Screen()
	{
		Console.WriteLine("shows: " + string.Join(" ", _shown.Where(o => o.activeInHierarchy).Select(o => o.name)));
		foreach (UILabel label in _labels.Where(l => l.gameObject.activeInHierarchy && l.text != ""))
		{
			Console.WriteLine(label.name + ": " + label.text.Replace("\n", " / "));
		}
		UISlider bar = CourseController.Instance._PowerBar;
		if (bar.gameObject.activeInHierarchy)
		{
			Console.WriteLine("power: " + bar.value.ToString("F2", CultureInfo.InvariantCulture));
		}
		Console.WriteLine("ball: " + BallAttachmentController.Instance._BallTransform.position);
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent?.transform;
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// Panels start hidden unless asked otherwise, and only objects made here appear in Screen's
	/// shows line.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, bool active = false)
	{
		GameObject panel = Make(name, parent, active);
		_shown.Add(panel);
		return panel;
	}

	/// <summary>
	/// A label is active itself but is printed only while its text is non-empty and its parents are
	/// active, so HoleLabel and InfoLabel start silent.
	/// </summary>
	static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		_labels.Add(label);
		return label;
	}

	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	/// <summary>The point of the ground, as a direction from the centre, that lies arc units from the cup toward its tee.</summary>
	static Vector3 FromCup(Vector3 cup, float arc)
	{
		// side is perpendicular to both the cup and up, so turning the cup toward it by arc /
		// Radius radians walks arc units over the ground. For example, arc 12 gives 0.12 rad,
		// about 6.9 degrees.
		Vector3 side = Vector3.Cross(cup, Vector3.up).normalized;
		return (cup * MathF.Cos(arc / Radius) + side * MathF.Sin(arc / Radius)).normalized;
	}

	/// <summary>A turn whose up points away from the centre at that point and whose forward runs along the ground to the target.</summary>
	static Quaternion Facing(Vector3 up, Vector3 target) => Quaternion.LookRotation(target - up * Vector3.Dot(target, up), up);

	/// <summary>
	/// The lists are made first because Panel and Label add to them. The holes come before the
	/// ball, chute and wall, which are placed from them.
	/// </summary>
	static void Build()
	{
		_shown = new List<GameObject>();
		_labels = new List<UILabel>();

		GameObject planet = Make("Planet");
		planet.layer = Ground;
		planet.AddComponent<SphereCollider>().radius = Radius;

		GameObject ball = Make("Ball");
		Rigidbody body = ball.AddComponent<Rigidbody>();
		// Kinematic, so the ball stays put and ignores forces until the flag is cleared. With drag
		// 2, the stub physics keeps 1 - 2/60 of its speed per frame at 60 frames a second, about
		// 96.7%.
		body.drag = 2f;
		body.isKinematic = true;
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<AudioSource>();
		ball.AddComponent<BallController>();
		ball.AddComponent<CollisionController>();

		// 18 holes spread over the planet; each tee stands 5 above the ground, 12 along it from its cup.
		HoleController[] holes = new HoleController[18];
		for (int i = 0; i < holes.Length; i++)
		{
			// Cups lie on a spiral. y falls by 1/9 per hole, from about 0.944 for hole 1 to about
			// -0.944 for hole 18. across is the ring radius at that height, so the cup is a unit
			// vector, and each hole turns 2.4 radians further round. For hole 1, across is about
			// 0.329.
			float y = 1f - (i + 0.5f) / 9f, across = MathF.Sqrt(1f - y * y);
			Vector3 cup = new Vector3(across * MathF.Cos(i * 2.4f), y, across * MathF.Sin(i * 2.4f)), tee = FromCup(cup, 12f);
			holes[i] = Make("Hole" + (i + 1)).AddComponent<HoleController>();
			holes[i]._Start = Make("Tee", holes[i].gameObject).transform;
			holes[i]._Start.position = tee * (Radius + 5f);
			holes[i]._Start.rotation = Facing(tee, cup);
			holes[i]._End = Make("Cup", holes[i].gameObject).transform;
			holes[i]._End.position = cup * Radius;
			holes[i]._End.rotation = Quaternion.FromToRotation(Vector3.up, cup);
			// With the ball's default radius of 0.5, the ball meets this trigger once the centres
			// are within 1.5, plus the stub's contact gap.
			SphereCollider trigger = holes[i]._End.gameObject.AddComponent<SphereCollider>();
			trigger.radius = 1f;
			trigger.isTrigger = true;
			holes[i]._End.gameObject.AddComponent<GoalController>();
		}

		// Radius + 0.5 sets the ball's centre one default collider radius above the ground, right
		// under hole 1's tee, which stands 5 higher.
		ball.transform.position = holes[0]._Start.position.normalized * (Radius + 0.5f);

		// A chute halfway along hole 2, leaving 3 before its cup.
		Vector3 cup2 = holes[1]._End.position.normalized, exit = FromCup(cup2, 3f);
		Chute = Make("Chute");
		Chute.transform.position = FromCup(cup2, 6f) * Radius;
		SphereCollider chuteTrigger = Chute.AddComponent<SphereCollider>();
		chuteTrigger.radius = 1f;
		chuteTrigger.isTrigger = true;
		Chute.AddComponent<ChuteController>()._ExitTransform = Make("ChuteExit").transform;
		Chute.GetComponent<ChuteController>()._ExitTransform.position = exit * (Radius + 0.5f);
		Chute.GetComponent<ChuteController>()._ExitTransform.rotation = Facing(exit, cup2);

		// A wall halfway between hole 1's ball on the tee and the game camera behind it.
		Transform tee1 = holes[0]._Start;
		Wall = Make("Wall");
		Wall.layer = Walls;
		// The wall sits on the tee's direction at Radius + 2, then 4 back against the tee's
		// forward. Only masks that include 1 << Walls see it.
		Wall.transform.position = tee1.position.normalized * (Radius + 2f) - tee1.forward * 4f;
		Wall.AddComponent<SphereCollider>().radius = 1f;
		Wall.AddComponent<MeshRenderer>();

		GameObject pivot = Make("CameraPivot");
		pivot.AddComponent<AudioSource>();
		BallAttachmentController attachment = pivot.AddComponent<BallAttachmentController>();
		attachment._BallTransform = ball.transform;
		attachment._BallRigidBody = body;
		attachment._BallHit = Clip("Hit", 0.3f);
		attachment._BallInGoal = Clip("InGoal", 1f);
		attachment._Ah = Clip("Ah", 1f);
		attachment._Applause = Clip("Applause", 2f);
		attachment._EagleHasLanded = Clip("EagleHasLanded", 2f);
		GameObject gameCamera = Make("GameCamera", pivot);
		gameCamera.transform.localPosition = new Vector3(0f, 3f, -8f);
		gameCamera.AddComponent<Camera>();
		gameCamera.AddComponent<ClearSight>()._Walls = 1 << Walls;
		HideObjects hide = gameCamera.AddComponent<HideObjects>();
		hide.WatchTarget = ball.transform;
		hide.OccluderMask = 1 << Walls;
		GameObject arrow = Panel("Arrow", pivot, true);
		arrow.transform.localPosition = new Vector3(0f, 2f, 2f);
		arrow.AddComponent<ArrowController>();

		GameObject overview = Make("Overview");
		overview.AddComponent<TweenRotation>();
		GameObject overviewCamera = Make("OverviewCamera", overview);
		overviewCamera.transform.localPosition = new Vector3(0f, 500f, 0f);
		overviewCamera.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
		overviewCamera.AddComponent<Camera>().orthographicSize = 1000f;

		MenuCamera = Make("MenuCamera").AddComponent<MenuCameraController>();
		MenuCamera._RotateSpeed = 20f;
		MenuCamera.gameObject.AddComponent<Camera>();
		Windmill = Make("Windmill").AddComponent<Animation>();
		Windmill.states.Add(new AnimationState { name = "Spin" });
		Windmill.gameObject.AddComponent<AnimationSpeedController>()._AnimationSpeed = 2f;
		Make("GameController").AddComponent<GameController>();

		GameObject ui = Make("UI Root");
		// Its fields are set after AddComponent, which works because Player.Load runs Awake and
		// Start only after Build returns.
		CourseController course = Make("Course").AddComponent<CourseController>();
		course._Holes = holes;
		course._GroundLayerMask = 1 << Ground;
		course._Center = overview.transform;
		course._SelectionRing = Panel("SelectionRing", null).transform;
		course._Arrow = arrow;
		course._CourseID = "Planet";
		course._AudioClips = new AudioClip[0];
		course.defaultAd = new Texture2D(512, 512);
		// MainPanel is the only top-level UI panel made active, so before the course's scripts
		// change anything, only MainPanel and Arrow are shown.
		course._MainPanel = Panel("MainPanel", ui, true);
		course.mainMenuAd = Make("MainMenuAd", course._MainPanel).AddComponent<UITexture>();
		course._SelectionPanel = Panel("SelectionPanel", ui);
		course._HoleLabel = Label("HoleLabel", course._SelectionPanel, "");
		course._LeftArrowButton = Panel("LeftArrowButton", course._SelectionPanel, true);
		course._RightArrowButton = Panel("RightArrowButton", course._SelectionPanel, true);
		course.levelSelectAd = Make("LevelSelectAd", course._SelectionPanel).AddComponent<UITexture>();
		course._GamePanel = Panel("GamePanel", ui);
		course._HitsLabel = Label("HitsLabel", course._GamePanel, "Hits: 0");
		course._HitBallLabel = Label("HitBallLabel", course._GamePanel, "Hit");
		course._pause = Panel("PauseButton", course._GamePanel, true);
		course._GamePowerPanel = Panel("PowerPanel", course._GamePanel, true);
		course._PowerLabel = Label("PowerLabel", course._GamePowerPanel, "Power");
		course._PowerBar = Make("PowerBar", course._GamePowerPanel).AddComponent<UISlider>();
		course._GameDirectionPanel = Panel("DirectionPanel", course._GamePanel, true);
		course.gameAdvert = Panel("Advert", ui);
		course.gameAd = Make("GameAd", course.gameAdvert).AddComponent<UITexture>();
		course._MenuPanel = Panel("MenuPanel", ui);
		course.pauseAd = Make("PauseAd", course._MenuPanel).AddComponent<UITexture>();
		course._InfoLabel = Label("InfoLabel", ui, "");
		course._TutorialObject0 = Panel("Tutorial0", ui);
		course._TutorialObject1 = Panel("Tutorial1", ui);
		course._TutorialObject2 = Panel("Tutorial2", ui);
	}
}

/*
 * Drives the game without the Unity player. Start fills Player.scenes with one builder per index
 * and steps the first frame, and Main then passes each input line to Command until input ends or
 * Player.quit is set. Each command sets Player.touches or Player.keys, or sends a physics message,
 * and advances time only through Step, one fixed frame per call. Scene objects are built by the
 * builder lambdas when Player.Frame loads a level, and Find and Show read back the live objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the part that the Unity player does, through the engine stand-in's Player: builds the
/// scenes from the project's classes (0 main menu, 1 stage menu, 2 to 7 the stages, all laid out
/// alike), then steps frames on the commands read from standard input, one a line.
/// </summary>
public static class Play {
	/// <summary>
	/// 1/64 s is 0.015625, exact in binary, so frame counts come out whole: "wait 1" gives 1 /
	/// 0.015625 = 64 steps.
	/// </summary>
	public const float frame = 1 / 64f;

	public static void Main() {
		Start();
		string line;
		while(!Player.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start() {
		Player.quit = false;
		Player.scenes = new Action[8];
		for(int i = 0; i<Player.scenes.Length; i++) {
			// A for loop has one variable for all its passes, so the lambdas would all see 8 after
			// the loop; this copy gives each builder its own index.
			int scene = i;
			Player.scenes[i] = () => {
				Console.WriteLine("scene " + scene);
				if(scene == 0) MainMenu();
				else if(scene == 1) StageMenu();
				else Stage();
			};
		}
		Application.LoadLevel(0);
		// Player.Frame builds a pending scene only at the end of a frame, so scene 0 exists after
		// this Step.
		Step();
	}

	public static void Command(string line) {
		// Dropping empty entries keeps "tap  5 6" with two spaces the same as "tap 5 6".
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(a.Length == 0)
			return;
		// A missing argument throws IndexOutOfRangeException and a bad number throws
		// FormatException; neither is caught, so either one ends Main.
		Func<int, float> n = i => float.Parse(a[i], CultureInfo.InvariantCulture);
		BallBehaviour ball = Find<BallBehaviour>();
		switch(a[0]) {
		case "tap":
			Touch(n(1), n(2), TouchPhase.Began);
			Touch(n(1), n(2), TouchPhase.Ended);
			break;
		case "hold":
			// For "hold 10 20 0.5", 0.5 / 0.015625 = 32 frames: Began, 30 Stationary, then Ended.
			// The floor of 2 keeps Began and Ended for very short holds.
			int frames = Math.Max(2, (int)Math.Round(n(3) / frame));
			for(int i = 0; i<frames; i++)
				Touch(n(1), n(2), i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary);
			break;
		case "drag":
			Touch(n(1), n(2), TouchPhase.Began);
			Touch(n(3), n(4), TouchPhase.Moved);
			Touch(n(3), n(4), TouchPhase.Ended);
			break;
		case "escape":
			// The key is down for exactly one frame.
			Player.keys.Add(KeyCode.Escape);
			Step();
			Player.keys.Clear();
			break;
		case "wait":
			// The bound is recomputed on every pass; "wait 0.01" gives Math.Round(0.64) = 1 step.
			for(int i = 0; i<Math.Round(n(1) / frame); i++)
				Step();
			break;
		case "show":
			Show();
			break;
		case "pack":
			Pack(a);
			break;
		case "ball":
		case "pipe":
		case "warp":
		case "spikes":
			// The implicit bool is false both for no ball and for a destroyed one.
			if(!ball) {
				Console.WriteLine("no ball");
				break;
			}
			// What physics would do: move the ball, or send the message of what it met.
			if(a[0] == "ball")
				ball.transform.position = new Vector3(n(1), n(2), ball.transform.position.z);
			else if(a[0] == "pipe")
				Player.Send(Find<EndPipeBehaviour>().gameObject, "OnTriggerEnter2D", ball.collider2D);
			else if(a[0] == "warp")
				Player.Send(Find<WarpBehaviour>().gameObject, "OnTriggerEnter2D", ball.collider2D);
			else
				Player.Send(Find<SpikesBehaviour>().gameObject, "OnCollisionEnter2D", new Collision2D(ball.gameObject));
			// One more frame lets the behaviours react to the move or the message.
			Step();
			break;
		default:
			Console.WriteLine("unknown command: " + a[0]);
			break;
		}
	}

	static void Step() {
		// Once quit is set, no further frames run, even for the rest of the current command.
		if(!Player.quit)
			Player.Frame(frame);
	}

	static void Touch(float x, float y, TouchPhase phase) {
		// The touch lasts one frame and is then cleared, so Input shows nothing between commands.
		Player.touches = new Touch[] { new Touch { position = new Vector2(x, y), phase = phase, tapCount = 1 } };
		Step();
		Player.touches = new Touch[0];
	}

	static T Find<T>() where T : Component {
		// This takes the first match, in creation order, among objects whose activeSelf is true.
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
	}

	static void Show() {
		foreach(GameObject g in Player.objects) {
			Vector3 p = g.transform.position;
			// Only the z angle is printed. F rounds to 2 places with a '.' decimal point, so
			// 3.14159 prints as 3.14.
			string line = g.name + " (" + F(p.x) + ", " + F(p.y) + ", " + F(p.z) + ") rotation " + F(g.transform.eulerAngles.z);
			SpriteRenderer r = g.GetComponent<SpriteRenderer>();
			if(r)
				line += " sprite " + (r.sprite ? r.sprite.name : "none");
			Collider2D c = g.GetComponent<Collider2D>();
			if(c)
				line += " collider " + (c.enabled ? "on" : "off");
			TextMesh t = g.GetComponent<TextMesh>();
			if(t)
				line += " alpha " + F(t.color.a);
			if(!g.activeSelf)
				line += " inactive";
			Console.WriteLine(line);
		}
	}

	static string F(float value) {
		return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
	}

	// pack SPACING NAME:WxH ...: blank textures of those sizes.
	static void Pack(string[] a) {
		List<AtlasElement> elements = new List<AtlasElement>();
		for(int i = 2; i<a.Length; i++) {
			// The split is at the last colon, so names may contain colons: "a:b:16x8" gives name
			// "a:b", 16 wide and 8 high.
			string name = a[i].Substring(0, a[i].LastIndexOf(':'));
			string[] size = a[i].Substring(name.Length + 1).Split('x');
			elements.Add(new AtlasElement(new Texture2D(int.Parse(size[0]), int.Parse(size[1])) { name = name }, name, new Rect()));
		}
		int method, usedSize;
		Point atlasSize;
		Atlas.PackTextures(ref elements, out method, out usedSize, int.Parse(a[1]), out atlasSize);
		Console.WriteLine("method " + method + " size " + usedSize + " atlas " + atlasSize.x + "x" + atlasSize.y);
		foreach(AtlasElement e in elements)
			Console.WriteLine(AtlasBase.EncodeLine(e));
	}

	static GameObject Make(string name, float x, float y, float z = 0) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static T Add<T>(string name, float x, float y) where T : Component, new() {
		return Make(name, x, y).AddComponent<T>();
	}

	static Sprite Blank(string name) {
		return new Sprite { name = name };
	}

	static GameObject MakeCamera() {
		// The stub camera adds its position to a screen point, so screen (100, 100) becomes world
		// (100, 100, -10). Box colliders are unbounded in z, so taps still hit.
		GameObject camera = Make("Camera", 0, 0, -10);
		camera.AddComponent<Camera>();
		return camera;
	}

	static void MainMenu() {
		MakeCamera();
		Add<MainMenuBehaviour>("MainMenu", 0, 0);
		UIFader fader = Add<UIFader>("Fader", 0, 0);
		fader.speed = 0.5f;
		fader.text1 = Add<TextMesh>("Title", 0, 200);
		fader.text2 = Add<TextMesh>("Subtitle", 0, 150);
		MyTestComponent test = Add<MyTestComponent>("MyTest", 0, 0);
		Game game = Add<Game>("Game", 0, 0);
		game.awakeHandlers = 1;
		game.components = new MonoBehaviour[] { test };
	}

	// The six buttons stand in a row at y 100, from x 100 to 600, 80 wide and high.
	static void StageMenu() {
		MakeCamera();
		StageManager manager = Add<StageManager>("StageManager", 0, 0);
		manager.locked = Blank("locked");
		manager.unlocked = Blank("unlocked");
		manager.completed = Blank("completed");
		Add<StageMenuBehaviour>("StageMenu", 0, 0);
		for(int i = 2; i<Player.scenes.Length; i++) {
			// Stage i is at x = 100 * (i - 1): stage 2 at 100 and stage 7 at 600. An 80-wide box
			// there spans x 60 to 140 for stage 2.
			StageButton button = Add<StageButton>("Stage" + i, 100 * (i - 1), 100);
			button.stageIndex = i;
			button.spriteRenderer = button.gameObject.AddComponent<SpriteRenderer>();
			button.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(80, 80);
		}
	}

	// The toggle button stands at (600, 400), 100 wide and 50 high.
	static void Stage() {
		MakeCamera().AddComponent<UICamera>();
		BallBehaviour ball = Add<BallBehaviour>("Ball", 0, 300);
		ball.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(20, 20);
		ball.shadow = Make("Shadow", 0, 300, 1).transform;
		ball.debrisParticles = Make("Debris", 0, -1000);
		Add<SpikesBehaviour>("Spikes", 300, 0);
		Add<EndPipeBehaviour>("EndPipe", 500, 0);
		Add<WarpBehaviour>("Warp", 200, 0).exit = Make("WarpExit", 400, 200).transform;
		Add<Rotator>("Rotator", 100, 200).speed = 90;
		Add<SliderBehaviour>("Slider", 300, 200).gameObject.AddComponent<BoxCollider2D>().size = new Vector2(100, 20);
		ToggleChange toggle = Add<ToggleChange>("Toggle", 0, 0);
		toggle.backgroundManager = Add<SpriteRenderer>("Background", 0, 0);
		toggle.background1 = Blank("background1");
		toggle.background2 = Blank("background2");
		toggle.poleList1 = new GameObject[] { Make("PoleA1", 150, 100), Make("PoleA2", 250, 100) };
		toggle.poleList2 = new GameObject[] { Make("PoleB1", 150, 150), Make("PoleB2", 250, 150) };
		UIChangeToggle button = Add<UIChangeToggle>("Button", 600, 400);
		button.normalSprite = Blank("normal");
		button.clickSprite = Blank("click");
		button.gameObject.AddComponent<SpriteRenderer>().sprite = button.normalSprite;
		// The box is centred on (600, 400), so it covers x 550 to 650 and y 375 to 425.
		button.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(100, 50);
	}
}

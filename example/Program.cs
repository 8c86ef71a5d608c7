// The host's part, as a Unity player would play it: registers the three scenes (the bare named
// objects that the scripts look up, with the scripts on them), runs frames of 1/50 s and feeds the
// commands read from standard input, one to a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

static class Program
{
	/// <summary>
	/// Each frame advances game time by 0.02 s, scaled by Time.timeScale inside Engine.Frame, so a
	/// wait of 1 s runs 50 frames.
	/// </summary>
	const float Step = 1 / 50f;
	// An asset: the menu's background and the level select's share it.
	static readonly Material backgroundMaterial = new Material();

	/// <summary>
	/// An optional first argument names the preferences file. The menu scene is requested and one
	/// frame is run, so the scene is built before the first command. After that, each line of
	/// standard input is one command, until input ends or a script calls Application.Quit.
	/// </summary>
	static void Main(string[] args)
	{
		// This must be set before anything reads PlayerPrefs, because the stub loads the file
		// once, on first use, and keeps that dictionary.
		PlayerPrefs.path = args.Length > 0 ? args[0] : "playerprefs.txt";
		// The order of AddScene gives the build indices 0, 1 and 2 that LoadLevel(int) uses.
		Application.AddScene("0_MainMenu", MainMenu);
		Application.AddScene("1_LevelSelect", LevelSelect);
		Application.AddScene("2_GamePlay", GamePlay);
		// LoadLevel only records the index. LoadPending builds the scene at the end of the Frame
		// below, so its scripts get their first Start and Update in the frame after that.
		Application.LoadLevel(0);
		Engine.Frame(Step);
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			// Empty entries are removed, so runs of spaces are harmless. Blank lines are skipped,
			// and so are lines whose first word starts with #.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0 && !words[0].StartsWith("#"))
				Command(words, line);
		}
	}

	/// <summary>
	/// Runs one command. w holds the split words and line the raw text, which show and the messages
	/// use. A malformed number, an unknown key or object, or a missing word is printed as a bad
	/// command and the run goes on; any other exception ends the run.
	/// </summary>
	static void Command(string[] w, string line)
	{
		try
		{
			switch (w[0])
			{
				case "wait":
					// The time is rounded to whole frames: wait 1 runs 50 frames and wait 0.5 runs
					// 25. The loop also stops early if a script quits.
					for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Step); i > 0 && !Application.hasQuit; i--)
						Engine.Frame(Step);
					return;
				case "key":
					// The key counts as held only during this one frame, because Frame clears
					// Input.held at its end.
					Input.Hold(Enum.Parse<KeyCode>(w[1]));
					Engine.Frame(Step);
					return;
				case "send":
					// The method is called on every script of the first object with that name. An
					// optional fourth word is passed as an int; without it the method is called
					// with no argument. If nothing receives it, that is only logged.
					Named(w[1]).SendMessage(w[2], w.Length > 3 ? (object)int.Parse(w[3]) : null);
					return;
				case "enter":
				case "exit":
					// Each side of the pair gets the message, with the other side's Collider. That
					// Collider is null if the other object has none.
					string message = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
					GameObject a = Named(w[1]), b = Named(w[2]);
					a.SendMessage(message, b.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
					b.SendMessage(message, a.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
					return;
				case "hit":
					GameObject c = Named(w[1]), d = Named(w[2]);
					// Each side gets a Collision whose gameObject is the other object.
					c.SendMessage("OnCollisionEnter", new Collision { gameObject = d }, SendMessageOptions.DontRequireReceiver);
					d.SendMessage("OnCollisionEnter", new Collision { gameObject = c }, SendMessageOptions.DontRequireReceiver);
					return;
				case "mouse":
					// The object is looked up before the mouse is moved, so an unknown name leaves
					// the position unchanged.
					GameObject target = Named(w[2]);
					Input.mousePosition = new Vector3(float.Parse(w[3], CultureInfo.InvariantCulture), float.Parse(w[4], CultureInfo.InvariantCulture), 0);
					// The second word becomes the event. For example, "mouse drag dragTruck 100
					// 50" sets the mouse to (100, 50, 0) and then sends OnMouseDrag.
					target.SendMessage("OnMouse" + char.ToUpper(w[1][0]) + w[1].Substring(1), null, SendMessageOptions.DontRequireReceiver);
					return;
				case "show":
					// The name is everything after "show" in the raw line, so a name with a space,
					// such as "map_ pause", still works.
					string name = line.Substring(line.IndexOf("show") + 4).Trim();
					// This call is made only for its exception, so an unknown name is reported as
					// a bad command instead of printing nothing.
					Named(name);
					// Every object with that name is described, inactive ones included.
					foreach (GameObject g in Object.FindObjectsOfType<GameObject>(true).Where(g => g.name == name))
						Console.WriteLine(Describe(g));
					return;
			}
			Console.WriteLine("unknown command: " + line);
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
		{
			Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
		}
	}

	/// <summary>
	/// Returns the first object, in creation order, whose name matches exactly, whether active or
	/// not. If there is none it throws ArgumentException, which Command reports.
	/// </summary>
	static GameObject Named(string name)
	{
		return Object.FindObjectsOfType<GameObject>(true).FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);
	}

	/// <summary>What the screen shows of an object.</summary>
	static string Describe(GameObject g)
	{
		Transform t = g.transform;
		string s = g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + " pos " + t.position + " euler " + t.eulerAngles + " scale " + t.localScale;
		// Each kind of component adds its own fields. The if-else order matters where one type
		// derives from another: a SpriteRenderer is a Renderer.
		foreach (Component c in g.GetComponents<Component>())
		{
			if (c is tk2dSprite sprite)
				s += " color " + sprite.color + (sprite.Collection.spriteNames.Length > 0 ? " sprite " + sprite.Collection.spriteNames[sprite.spriteId] : "");
			else if (c is tk2dClippedSprite clipped)
				s += " color " + clipped.color + " clip " + clipped.ClipRect;
			else if (c is tk2dTextMesh text)
				s += " text \"" + text.text + "\"";
			else if (c is UnityEngine.UI.Image image)
				s += " color " + image.color;
			else if (c is Renderer renderer)
				s += " renderer " + (renderer.enabled ? "on" : "off") + " order " + renderer.sortingOrder + (renderer.sharedMaterial != null ? " offset " + renderer.sharedMaterial.GetTextureOffset("_MainTex") : "");
			else if (c is ParticleSystem particles)
				s += particles.isPlaying ? " playing" : " stopped";
			else if (c is Rigidbody body)
				s += body.isKinematic ? " kinematic" : " free";
		}
		// Lists the runtime class names of the object's scripts, in the order they were added.
		string[] scripts = g.GetComponents<MonoBehaviour>().Select(b => b.GetType().Name).ToArray();
		return s + (scripts.Length > 0 ? " scripts " + string.Join(",", scripts) : "");
	}

	/// <summary>
	/// The parent is set before the local position. With the stub Transform, the world position is
	/// then the parent's position plus (x, y, z). A null or destroyed parent leaves the object at
	/// the root.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (parent)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Builds scene 0. Scripts receive Start and Update each frame in the order they are added
	/// here. AddComponent already calls Awake on an active object, so any field set after the
	/// AddComponent call is seen first in Start, not in Awake.
	/// </summary>
	static void MainMenu()
	{
		GameObject camera = Obj("Main Camera", null, 0, 0, -10);
		// Camera.main finds the camera by this tag.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject background = Obj("bg");
		// The same static material goes to bgLevels. It outlives scene loads, because only
		// GameObjects are destroyed, so a texture offset set here is still there in the level
		// select.
		background.AddComponent<Renderer>().sharedMaterial = backgroundMaterial;
		background.AddComponent<bgScrollling>().speed = 0.1f;
		Obj("collision").AddComponent<ParticleSystem>().gameObject.AddComponent<Renderer>();
		Obj("partical1").AddComponent<ParticleSystem>().gameObject.AddComponent<Renderer>();
		Obj("clouds", null, 0, 3).AddComponent<ScrollScript>();
		Obj("wheel", null, -4, -2).AddComponent<RotateScript>();
		Obj("gear", null, 4, 3).AddComponent<Rotation>();
		// Uses the AddComponent overload that takes a ready-built component, because SlideEffect
		// is created with constructor arguments.
		Obj("title", null, 0, 2.5f).AddComponent(new SlideEffect(-10f, 1f, 20f, "z"));
		GameObject tap = Obj("tapToPlay", null, 0, -1);
		tap.AddComponent<tk2dSprite>();
		tap.AddComponent<BlinkEffect>();
		Obj("play", null, 6, 0).AddComponent<ScaleBtnEffect>();
		Obj("rateUs", null, 6, -1.5f).AddComponent<ButtonEffect>();
		Obj("Dialog", null, 0, -6);
		GameObject truck = Obj("dragTruck", null, 0, -3);
		truck.AddComponent<BoxCollider>();
		Drag drag = truck.AddComponent<Drag>();
		// The Drag events are echoed to the console, so a command script can see them fire.
		drag.ActionDownEvent += () => Console.WriteLine("dragTruck: ActionDownEvent");
		drag.ActionMoveEvent += () => Console.WriteLine("dragTruck: ActionMoveEvent");
		drag.ActionUpEvent += () => Console.WriteLine("dragTruck: ActionUpEvent");
		Obj("BgSound").AddComponent<BgSoundController>();
		TsAdsManager ads = Obj("AdsManager").AddComponent<TsAdsManager>();
		ads.PSBannerID = "sample-banner-id";
		ads.PSInterstitialID = "sample-interstitial-id";
		ads.PSUnityID = "sample-unity-id";
		ads.GooglePackage = "com.samplegames.truckdelivery";
		ads.BannerPosition = AMPosition.Top;
		ads.GameAccount = AccountName.BrataLio;
		Obj("MainMenu").AddComponent<MainMenuEfftecs>();
	}

	/// <summary>
	/// Builds scene 1. The l row lies at x = 2i - 5, giving -3, -1, 1 and 3. The lve row is at the
	/// same x but y = -6.
	/// </summary>
	static void LevelSelect()
	{
		Obj("bgLevels").AddComponent<Renderer>().sharedMaterial = backgroundMaterial;
		Obj("selectL", null, 0, 3);
		Obj("Levels");
		for (int i = 1; i <= 4; i++)
		{
			Obj("l" + i, null, 2 * i - 5, 0);
			Obj("lve" + i, null, 2 * i - 5, -6);
		}
		for (int i = 1; i <= 8; i++)
			Obj("u" + i, null, i - 4.5f, -1);
		GameObject bar = Obj("bar1", null, 0, -10);
		// The clip starts with width 0. The bar and the txt1 text both sit at y = -10.
		Obj("loadingBar1", bar).AddComponent<tk2dClippedSprite>().ClipRect = new Rect(0, 0, 0, 1);
		Obj("txt1", null, 0, -10).AddComponent<tk2dTextMesh>().text = "Loading...";
		Obj("arrowDown", null, -3, 1.5f).AddComponent<DownArrowEffect>();
		Obj("arrowLeft", null, 4.5f, 0).AddComponent<LeftArrowEffect>();
		Obj("LevelSelect").AddComponent<LevelsScript>().loadingMenu = bar;
	}

	/// <summary>
	/// Builds scene 2. Creation order here is also the order of Update each frame.
	/// </summary>
	static void GamePlay()
	{
		foreach (string button in new[] { "Gas", "Brake", "Left", "Right" })
			Obj(button).AddComponent<UnityEngine.UI.Image>();
		// Timer is a child of TimerBg, so its world position is (0, 4, 0).
		GameObject timer = Obj("Timer", Obj("TimerBg", null, 0, 4));
		timer.AddComponent<TimeHandler>();
		Obj("Pause", null, 3, 4);
		Obj("map_ pause", null, -3, 4.38f);
		Obj("BgBar").AddComponent<tk2dSprite>();
		Obj("bar").AddComponent<tk2dClippedSprite>();
		tk2dSpriteCollectionData levels = Obj("L_X", Obj("Level_X", null, 0, 10)).AddComponent<tk2dSprite>().Collection;
		// The level banner's collection gets eight names, Level-1 to Level-8. Describe shows the
		// one at spriteId.
		levels.spriteNames = Enumerable.Range(1, 8).Select(i => "Level-" + i).ToArray();
		foreach (string panel in new[] { "TimeOver", "GameOver", "PauseMenu", "LevelComplete", "Win" })
			Obj(panel, null, 0, 10);
		Obj("loadingBar", Obj("Loading", null, 0, 10));
		for (int i = 1; i <= 5; i++)
			Obj("tag" + i, null, 2 * i - 6, 1).transform.localScale = new Vector3(0, 0, 0);
		Obj("TagHint").AddComponent<tagScript>();
		Obj("Road").tag = "roads";
		Obj("Wall");
		Obj("Destination_cube", null, 0, 20);
		GameObject cameraMap = Obj("CAM_MAP", null, 0, 200);

		GameObject truck = Obj("zeeTruck");
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<RCCCarControllerV2>();
		truck.AddComponent<CollisionScript>();
		// The tires are children of the truck, tagged Player, and each gets a BoxCollider. The
		// same array goes to every stop.
		GameObject[] tires = new[] { "TyreFL", "TyreFR", "TyreRL", "TyreRR" }.Select(n => Obj(n, truck)).ToArray();
		foreach (GameObject tire in tires)
		{
			tire.tag = "Player";
			tire.AddComponent<BoxCollider>();
		}
		GameObject arrow = Obj("ARROW__", truck, 0, 3, 0);

		// The level groups, level 8's containers among them, come before the stops: their Update runs first.
		GameObject[] groups = Enumerable.Range(1, 8).Select(i => Obj("LPlay" + i)).ToArray();
		// Container hangs under groups[7], which is LPlay8.
		GameObject container = Obj("Container", groups[7]);
		for (int i = 1; i <= 4; i++)
		{
			GameObject col = Obj("Col" + i, container);
			col.tag = "col1";
			col.AddComponent<BoxCollider>();
			// Only Col1 gets uniqueScript set to true.
			col.AddComponent<BarFillingScript>().uniqueScript = i == 1;
		}
		GameObject deliveryPoint = Obj("DeliveryPoint", groups[7], 40, -2.65f, -600);
		deliveryPoint.AddComponent<BoxCollider>();
		// The groups were active when their children's scripts were added, so Awake has already
		// run. Deactivating them sends OnDisable to the awoken, enabled scripts below.
		foreach (GameObject group in groups)
			group.SetActive(false);

		Vector3[] places = { new Vector3(520, -2.65f, -154), new Vector3(698, -2.65f, -480), new Vector3(331, -2.65f, -400), new Vector3(698, -2.65f, -350) };
		GameObject[] stops = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			stops[i] = Obj("Stp" + (i + 1), null, places[i].x, places[i].y, places[i].z);
			// Stop i is turned 90·i degrees about y, so Stp1 to Stp4 face 0, 90, 180 and 270.
			stops[i].transform.eulerAngles = new Vector3(0, 90 * i, 0);
			stops[i].AddComponent<BoxCollider>();
			BarFillingScript_point point = stops[i].AddComponent<BarFillingScript_point>();
			point.tires = tires;
			point.main_player = truck;
			point.stop = Obj("Stop" + (i + 1), stops[i]);
			GameObject marker = Obj("Marker" + (i + 1), stops[i], 0, 4, 0);
			marker.AddComponent<SpriteRenderer>();
			marker.AddComponent<LoopRotate>();
		}
		// The arrow first points at Stp1.
		arrow.AddComponent<ArrowLookAt>().point = stops[0];
		arrow.AddComponent<ArrowEffect>();

		GameObject forAnim = Obj("FOR_ANIM");
		GameObject annJump = Obj("Ann_jump", forAnim);
		control_anim_childs jumpers = Obj("ANIMS_X", annJump).AddComponent<control_anim_childs>();
		jumpers.wlk = Obj("walker", jumpers.gameObject);
		jumpers.jmp = Obj("jumper", jumpers.gameObject);
		// The clip lasts 0.5 s, counted from the moment its object becomes active.
		Obj("jumpClip", jumpers.jmp).AddComponent<Animation>().clipLength = 0.5f;
		jumpers.total_child = 1;
		GameObject annWalk = Obj("Ann_walk", forAnim);
		control_anim_walk walkers = Obj("ANIMS_XY", annWalk).AddComponent<control_anim_walk>();
		walkers.wlk = Obj("walker1", walkers.gameObject);
		walkers.wlk2 = Obj("walker2", walkers.gameObject, 1);
		walkers.wlk3 = Obj("walker3", walkers.gameObject, 2);
		walkers.total_child = 3;
		// These are deactivated only after their scripts were added, so Awake has run. Start and
		// Update wait until the objects are active again.
		foreach (GameObject g in new[] { annJump, annWalk, forAnim, cameraMap })
			g.SetActive(false);

		GameObject controller = Obj("0_GAME_CONTROLLER");
		GamePlayScript game = controller.AddComponent<GamePlayScript>();
		game.renrelia_Game_Truck_container = container;
		game.LPlay = groups;
		game.Truck = truck;
		game.FOR_ANIM = forAnim;
		game.Delivery_Point = deliveryPoint;
		game.CAM_MAP = cameraMap;
		// This lookup works only because Destination_cube is still active at the root; Find skips
		// inactive objects.
		game.Destination_cube = GameObject.Find("Destination_cube");
		game.Ann_walk = annWalk;
		game.Ann_jump = annJump;
		// timeManager is built with a constructor argument. Its timer is the text mesh added here
		// to the Timer object.
		controller.AddComponent(new timeManager(100f)).timer = timer.AddComponent<tk2dTextMesh>();
	}
}

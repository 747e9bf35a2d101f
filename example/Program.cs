// The host: does Unity's part and no more. It builds each scene's objects as the editor lays them
// out, loads the start-up scene and plays frames from commands typed one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Program {
	/// <summary>
	/// Printed for any command not listed below, and for an empty line, since FirstOrDefault then
	/// gives null.
	/// </summary>
	const string help = "commands: screen W H | tap X Y | hold X Y [X Y ...] FRAMES | wait SECONDS | press OBJECT METHOD | rpm R"
		+ " | enter TAG | exit TAG | hit | signin yes|no | video Finished|Skipped|Failed | look | inspect NAME";

	public static void Main (){
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>Sets the scene list and its builder, loads scene 0 and plays the three frames that reach the menu.</summary>
	public static void Start (){
		// Index 0 is startUp, 1 mainMenu and 2 to 16 Level 1 to Level 15, so LoadLevel("Level 3")
		// resolves to index 4 through Array.IndexOf.
		Player.scenes = new[] { "startUp", "mainMenu" }.Concat(Enumerable.Range(1, 15).Select(n => "Level " + n)).ToArray();
		Player.build = Build;
		// LoadLevel only marks the scene, and Player.Frame builds it at the end of the next frame.
		// The 0.06 s wait is 3 frames of 0.02 s, and the first of them just builds startUp.
		Application.LoadLevel(0);
		Command("wait 0.06");
	}

	/// <summary>
	/// Player.Frame calls this with the scene's name once the old scene's objects are gone; every
	/// name but the first two is taken as a level.
	/// </summary>
	public static void Build (string scene){
		if (scene == "startUp") {
			var startUp = Add<startUpScript>("startUp");
			startUp.city = new GameObject("city");
			startUp.traffic = new GameObject("traffic");
		}
		else if (scene == "mainMenu")
			MainMenu();
		else
			Level(scene);
	}

	static void MainMenu (){
		var menu = Add<MainMenuTouch>("mainMenu");
		menu.startGameBtn = Texture("startGame", 256, 128);
		menu.rateGameBtn = Texture("rateGame", 256, 128);
		menu.signInBtn = Texture("signIn", 128, 128);
		menu.leaderBoardBtn = Texture("leaderBoard", 128, 128);
		menu.sfbIcon = Texture("facebook", 64, 64);
		menu.gui = new GUIStyle();
		menu.textHolder = new GameObject("textHolder");
		// Kept inactive so its buttons are neither drawn nor found until the menu activates them.
		menu.levelButtons = Add<levelSelect>("levelButtons").transform;
		menu.levelButtons.gameObject.SetActive(false);
		menu.mainCam = Add<Camera>("Main Camera");
	}

	static void Level (string scene){
		// One object holds the driving, trailer and parking scripts, so a message sent to the
		// truck reaches all three.
		var truck = new GameObject("truck") { tag = "Player" };
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<AudioSource>().clip = new AudioClip { name = "attach" };
		var drive = truck.AddComponent<touchInput>();
		var attach = truck.AddComponent<attachTrailer>();
		var parking = truck.AddComponent<ParkingController>();
		var gui = Add<ingameGUI>("ingameGUI");

		drive.FrontLeftWheel = Wheel("FrontLeftWheel");
		drive.FrontRightWheel = Wheel("FrontRightWheel");
		drive.BackLeftWheel = Wheel("BackLeftWheel");
		drive.BackRightWheel = Wheel("BackRightWheel");
		drive.GearRatio = new[] { 4, 3, 2, 1.5f, 1 };
		drive.steeringInput = Add<TouchSteering>("TouchSteering");
		drive.ingame = gui;
		drive.exhaustParticle = Add<ParticleSystem>("exhaust");

		attach.midPoint = Add<AudioSource>("midPoint").gameObject;
		attach.mainCam = new GameObject("Main Camera");
		attach.mainCam.AddComponent<Camera>();
		var distance = attach.mainCam.AddComponent<cameraRotation>();
		distance.distance = 8;
		distance.min = 6;
		distance.max = 10;
		attach.trailerModel = Add<Rigidbody>("trailer").transform;
		// Tagged Trailer and given a Collider so that enter Trailer has a collider to pass;
		// parkingTrigger below exists for the same reason.
		attach.attachPointTrailer = new GameObject("attachPoint") { tag = "Trailer" };
		attach.attachPointTrailer.AddComponent<NJGMapItem>();
		attach.attachPointTrailer.AddComponent<Collider>();
		attach.truckPlace = new GameObject("truckPlace");
		attach.support = new GameObject("support");

		// Substring(6) skips "Level " and keeps the number: "Level 9" gives "Level 10", while
		// Level 15 leads back to the menu.
		parking.nextLevelName = scene == "Level 15" ? "mainMenu" : "Level " + (int.Parse(scene.Substring(6)) + 1);
		parking.ingame = gui;
		parking.timeScale = 0;
		parking.touchHandler = drive;
		parking.mainCam = attach.mainCam;
		// These start inactive, so GameObject.Find and the frame's messages skip them until a
		// script calls SetActive(true).
		parking.headCam = Inactive(Add<Camera>("headCamera").gameObject);
		parking.unloadCam = Inactive(Add<Camera>("unloadCamera").gameObject);
		parking.mirrors = Inactive(new GameObject("mirrors"));
		parking.mirrorsT = Inactive(new GameObject("mirrorsT"));
		parking.cargoTrailer = new GameObject("cargoTrailer");
		parking.cargoPlace = Inactive(new GameObject("cargoPlace"));
		new GameObject("parkingTrigger") { tag = "ParkingTrigger" }.AddComponent<Collider>();

		gui.popupBox = Texture("popupBox", 500, 400);
		gui.overviewBtn = Texture("overview", 88, 84);
		gui.refreshBtn = Texture("refresh", 88, 84);
		gui.nextLvlBtn = Texture("nextLevel", 88, 84);
		gui.skipLvlBtn = Texture("skipLevel", 88, 84);
		gui.parkingLot = parking;
		gui.trailer = attach;
		gui.style = new GUIStyle();
		gui.timerStyle = new GUIStyle();
		gui.countStyle = new GUIStyle();
		gui.mainCamera = attach.mainCam.GetComponent<Camera>();
		gui.headCamera = parking.headCam.GetComponent<Camera>();
		gui.mirrors = parking.mirrors.transform;
		gui.mirrorsT = parking.mirrorsT.transform;
	}

	/// <summary>
	/// The GameObject constructor adds the new object to Player.objects, so the component joins the
	/// current scene.
	/// </summary>
	static T Add<T> (string name) where T : Component, new(){ return new GameObject(name).AddComponent<T>(); }
	/// <summary>
	/// The name is what look shows for a texture button or box, for example Button "skipLevel".
	/// </summary>
	static Texture2D Texture (string name, int width, int height){ return new Texture2D(width, height) { name = name }; }
	static GameObject Inactive (GameObject o){ o.SetActive(false); return o; }

	/// <summary>
	/// Each collider gets a mesh object named after it plus "Mesh", such as FrontLeftWheelMesh,
	/// whose script points back to it.
	/// </summary>
	static WheelCollider Wheel (string name){
		var wheel = Add<WheelCollider>(name);
		Add<WheelAlignment_Script>(name + "Mesh").CorrespondingCollider = wheel;
		return wheel;
	}

	/// <summary>Runs one typed command; the frames it plays are 0.02 s each.</summary>
	public static void Command (string line){
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var truck = GameObject.Find("truck");
		switch (a.FirstOrDefault()) {
		case "screen":
			// Scripts scale their layouts by Screen over their own size, so screen 1920 1200 makes
			// the menu's 1280x800 layout 1.5 times larger.
			Screen.width = int.Parse(a[1]);
			Screen.height = int.Parse(a[2]);
			break;
		case "tap":
			Touch(a.Skip(1), 1);
			break;
		case "hold":
			// The last number is the frame count and the rest are X Y pairs: hold 1220 660 190 660
			// 2 keeps two fingers down for two frames.
			Touch(a.Skip(1).SkipLast(1), int.Parse(a.Last()));
			break;
		case "wait":
			// Seconds become a rounded count of frames: wait 2.5 plays 125.
			for (var n = Math.Round(double.Parse(a[1]) / 0.02); n > 0; n--)
				Player.Frame();
			break;
		case "press":
			// Goes to every script on the first active object with that name, with no argument; a
			// frame follows so the effects are drawn.
			GameObject.Find(a[1]).SendMessage(a[2], null);
			Player.Frame();
			break;
		case "rpm":
			// Reaches inactive objects too, since Player.objects lists every object in the scene.
			foreach (var wheel in Player.objects.SelectMany(o => o.GetComponents<WheelCollider>()))
				wheel.rpm = float.Parse(a[1]);
			break;
		case "enter":
		case "exit":
			// Uses the collider of the first object with the tag, active or not; First throws if
			// none has it.
			truck.SendMessage(a[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Player.objects.First(o => o.tag == a[1]).GetComponent<Collider>());
			Player.Frame();
			break;
		case "hit":
			truck.SendMessage("OnCollisionEnter", null);
			Player.Frame();
			break;
		case "signin":
			// Only sets what the next Authenticate answers and plays no frame; video does the same
			// for the next ad.
			Social.signIn = a[1] == "yes";
			break;
		case "video":
			Advertisement.result = Enum.Parse<ShowResult>(a[1]);
			break;
		case "look":
			Console.WriteLine(Application.loadedLevelName);
			// The controls drawn in the most recent frame's OnGUI, one a line with their screen
			// rectangle.
			Player.drawn.ForEach(Console.WriteLine);
			break;
		case "inspect":
			// The rest of the line is rejoined, so a name with spaces works, as in inspect Main
			// Camera.
			Inspect(GameObject.Find(string.Join(" ", a.Skip(1))));
			break;
		default:
			Console.WriteLine(help);
			break;
		}
	}

	static void Touch (System.Collections.Generic.IEnumerable<string> points, int frames){
		var xy = points.Select(float.Parse).ToArray();
		for (var n = 0; n < frames; n++) {
			// Halving the count drops an odd trailing number.
			Player.touches = Enumerable.Range(0, xy.Length / 2).Select(i => new Vector3(xy[2 * i], xy[2 * i + 1], 0)).ToList();
			// True only in the first frame, so GUI.Button fires once while RepeatButton fires
			// every frame.
			Player.began = n == 0;
			Player.Frame();
		}
		// Cleared so the frames of later commands see no finger down.
		Player.touches.Clear();
	}

	/// <summary>Prints an active object's components and their public fields, as the inspector does.</summary>
	static void Inspect (GameObject o){
		if (o == null) {
			Console.WriteLine("no such active object");
			return;
		}
		Console.WriteLine(o.name + " (active, tag " + o.tag + ")");
		foreach (var c in o.GetComponents<Component>()) {
			Console.WriteLine("  " + c.GetType().Name);
			// Public fields, static ones too, declared by Component subclasses; Object.name and
			// Component.gameObject are left out.
			foreach (var f in c.GetType().GetFields().Where(f => f.DeclaringType.IsSubclassOf(typeof(Component))))
				Console.WriteLine("    " + f.Name + " = " + Show(f.GetValue(c)));
		}
	}

	static string Show (object v){
		// Checked before the general engine-object case, since components are engine objects too:
		// this gives "truck (touchInput)" rather than the bare name.
		if (v is Component c) return c.gameObject.name + " (" + c.GetType().Name + ")";
		if (v is UnityEngine.Object o) return o.name;
		// GearRatio shows as 4, 3, 2, 1.5, 1.
		if (v is Array array) return string.Join(", ", array.Cast<object>());
		return v?.ToString() ?? "None";
	}
}

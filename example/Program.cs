// The engine host's part, as a console program: registers the scenes, built in code from blank placeholder objects,
// loads "Menu", then plays the game from commands typed one a line on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scenes {
	// Prefabs are assets: made once, before any scene is loaded, so that no scene holds them.
	static GameObject[] pack01, pack02;
	static GameObject blip;

	/// <summary>
	/// Must run once before the first LoadLevel. A scene's index is its place in Host.scenes, so
	/// Menu is 0, Campaign2 is 1, and GamePlay1 to GamePlay3 are 2 to 4, all three built by
	/// GamePlay. The tests' click points assume the 1024x600 screen set here.
	/// </summary>
	public static void Register () {
		Screen.width = 1024;
		Screen.height = 600;
		// pack01 stands at z = 10 to 60 and pack02 at z = -10 to -40. The GameObject constructor
		// adds these objects to Host.objects, and the first Load clears that list again.
		pack01 = Enumerable.Range(1, 6).Select(i => Enemy("enemy01_" + i, i)).ToArray();
		pack02 = Enumerable.Range(1, 4).Select(i => Enemy("enemy02_" + i, -i)).ToArray();
		blip = new GameObject("blip");
		Host.scenes.Add(("Menu", Menu));
		Host.scenes.Add(("Campaign2", Campaign2));
		Host.scenes.Add(("GamePlay1", GamePlay));
		Host.scenes.Add(("GamePlay2", GamePlay));
		Host.scenes.Add(("GamePlay3", GamePlay));
	}

	static GameObject Enemy (string name, float z) {
		var enemy = new GameObject(name) { tag = "Enemy" };
		enemy.transform.position = new Vector3(0, 0, 10 * z);
		return enemy;
	}

	static void Menu () {
		new GameObject("MenuScript").AddComponent<MenuScript>().sound = new GameObject("sound");
		new GameObject("GoogleMobileAdsDemoScript").AddComponent<GoogleMobileAdsDemoScript>();
	}

	static void Campaign2 () {
		var unlock = new GameObject("Campaign2_Unlock").AddComponent<Campaign2_Unlock>();
		unlock.locked = Enumerable.Range(1, 10).Select(i => new GameObject("locked" + i)).ToArray();
		unlock.unlocked = Enumerable.Range(1, 10).Select(i => new GameObject("unlocked" + i)).ToArray();
	}

	static void GamePlay () {
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		var weapon = new GameObject("weapon");
		camera.AddComponent<CameraKick>().weaponObj = weapon;
		var radar = new GameObject("radar");
		radar.AddComponent<Radar>().radarPrefab = blip;

		var game = new GameObject("GameController").AddComponent<GameController>();
		game.player = new GameObject("player");
		game.playerRadarScript = radar;
		// Eleven start points, startPoint1 to startPoint11, sit at x = 10, 20, ... 110, so a
		// player placed on startPoint1 stands at (10, 0, 0).
		game.playerPosition = Enumerable.Range(1, 11).Select(i => new GameObject("startPoint" + i)).ToArray();
		for (int i = 0; i < game.playerPosition.Length; i++) {
			game.playerPosition[i].transform.position = new Vector3(10 * (i + 1), 0, 0);
		}
		game.enemyPackToInstantiate01 = pack01;
		game.enemyPackToInstantiate02 = pack02;
		game.minimap = new GameObject("minimap");
		game.bgmusic = new GameObject("bgmusic");

		var gui = new GameObject("GUI_Controller").AddComponent<GUI_Controller>();
		gui.joystick = new GameObject("joystick");
		gui.playerRadarScript = radar;
		gui.weaponObj = weapon;
		gui.PlayerWeaponsComponent = weapon.AddComponent<PlayerWeapons>();
		// Gives every public Texture or GUIStyle field of GUI_Controller a blank value named after
		// the field, so each draw is recorded under that name, as in "label bulletstyle".
		foreach (var field in typeof(GUI_Controller).GetFields()) {
			if (field.FieldType == typeof(Texture)) {
				field.SetValue(gui, new Texture { name = field.Name });
			} else if (field.FieldType == typeof(GUIStyle)) {
				field.SetValue(gui, new GUIStyle { name = field.Name });
			}
		}
	}
}

public static class Program {
	public static void Main () {
		Scenes.Register();
		Application.LoadLevel("Menu");
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Run(line);
			} catch (Exception e) {
				// A script method called through reflection has its exception wrapped in
				// TargetInvocationException, so the inner message is printed; the loop then goes
				// on until standard input ends.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	// One command: load SCENE, run SECONDS, click X Y, set KEY VALUE, get KEY, show.
	public static void Run (string line) {
		// A blank line gives no entries, so FirstOrDefault is null and nothing happens. A missing
		// argument throws IndexOutOfRangeException, which Main reports.
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (a.FirstOrDefault()) {
		case null:
			break;
		case "load":
			Application.LoadLevel(a[1]);
			break;
		case "run":
			// The invariant culture makes "0.1" parse the same on every machine; run 0.1 is three
			// frames.
			Host.Run(float.Parse(a[1], CultureInfo.InvariantCulture));
			break;
		case "click":
			// The click lasts a single frame, because Frame clears it after OnGUI whether or not a
			// button took it.
			Host.click = (float.Parse(a[1], CultureInfo.InvariantCulture), float.Parse(a[2], CultureInfo.InvariantCulture));
			Host.Frame();
			break;
		case "set":
			// A dotted key names a static field and the text is converted to that field's type, so
			// "set MenuScript.vol false" stores false. Any other key is an integer PlayerPref.
			if (a[1].Contains('.')) {
				var field = Field(a[1]);
				field.SetValue(null, Convert.ChangeType(a[2], field.FieldType, CultureInfo.InvariantCulture));
			} else {
				PlayerPrefs.SetInt(a[1], int.Parse(a[2]));
			}
			break;
		case "get":
			Console.WriteLine(a[1] + " = " + (a[1].Contains('.') ? Field(a[1]).GetValue(null) : PlayerPrefs.GetInt(a[1])));
			break;
		case "show":
			Host.draws.ForEach(Console.WriteLine);
			foreach (var o in Host.objects) {
				Console.WriteLine(o.name + (o.activeSelf ? " active " : " inactive ") + o.transform.position);
			}
			break;
		default:
			Console.WriteLine("Unknown command: " + line);
			break;
		}
	}

	// A public static field of the game's scripts, named Class.field.
	static System.Reflection.FieldInfo Field (string key) {
		var parts = key.Split('.');
		// The class is found by its plain name in the scripts' assembly. Reading or writing with a
		// null target works only on a static field.
		return typeof(GUI_Controller).Assembly.GetType(parts[0])?.GetField(parts[1]) ?? throw new ArgumentException("No static field " + key + " in the game's scripts.");
	}
}

// The start of the game. It plays Unity's part: builds each scene's objects with the names, tags and
// Inspector values that the scripts look up, loads Splash and turns each typed command into input and frames.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host {

	/// <summary>The scene's script whose public methods its buttons call.</summary>
	static MonoBehaviour buttons;

	public static void Main() => Play(Console.In);

	/// <summary>
	/// Build is hooked in before the first Load because Load calls it to fill every scene.
	/// </summary>
	public static void Play(TextReader input) {
		Engine.Build = Build;
		Engine.quit = false;
		Engine.Load("Splash");
		// quit is checked before each read, so lines after a quit are never read.
		for (string line; !Engine.quit && (line = input.ReadLine()) != null; ) {
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			// A failing command prints why and the next line is still played.
			try {
				Do(words[0], words.Length > 1 ? words[1] : null);
			} catch (Exception e) {
				Console.WriteLine("can't " + line + ": " + e.Message);
			}
		}
	}

	static void Do(string command, string arg) {
		switch (command) {
		case "wait":
			// Seconds become frames of FrameTime, rounded because the division is inexact: wait 3
			// gives 3 / 0.02 = 150 frames, wait 2.9 gives 145. It returns without the extra frame
			// and stops as soon as the game quits.
			for (var n = Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameTime); n > 0 && !Engine.quit; n--) Engine.Frame();
			return;
		case "click": Click(arg); break;
		case "key": Engine.Press(Enum.Parse<KeyCode>(arg)); break;
		case "trigger":
		case "collide": Touch(command == "trigger", arg); break;
		case "car":
			// Only CarSelection accepts car; the number is stored as given, with no range check
			// here.
			if (Application.loadedLevelName != "CarSelection") throw new Exception("cars are chosen on CarSelection");
			GameManager.Instance.Vehicle = int.Parse(arg);
			Application.LoadLevel("LevelsScene");
			break;
		default: throw new Exception("the commands are wait, click, key, trigger, collide and car");
		}
		// Every command but wait runs one frame, which hands the pressed key to Update and
		// performs any scene load the command queued.
		Engine.Frame();
	}

	static void Click(string method) {
		var button = GameObject.Find(method)?.GetComponent<Button>();
		// A shown button that is not interactable, such as a locked level, prints "locked" and
		// calls nothing.
		if (button != null && !button.interactable) {
			Console.WriteLine(method + " locked");
			return;
		}
		// The name must be a public method of the scene's button script; Splash and CarSelection
		// set none, so every click there fails.
		if (buttons?.GetType().GetMethod(method) == null) throw new Exception("no button calls " + method);
		Engine.Call(buttons, method);
	}

	/// <summary>The active car tagged Player enters the trigger of, or hits, the active object named.</summary>
	static void Touch(bool trigger, string name) {
		// Both lookups skip hidden objects, so only the car the level shows and a checkpoint still
		// shown can be reached.
		var car = GameObject.FindGameObjectWithTag("Player")?.GetComponent<VehicleScript>() ?? throw new Exception("no car is shown");
		var collider = GameObject.Find(name)?.GetComponent<Collider>() ?? throw new Exception("no " + name + " to reach");
		// A trigger handler may return a coroutine, which is then started on the car.
		if (!trigger) car.OnCollisionEnter(new Collision { collider = collider });
		else if (Engine.Call(car, "OnTriggerEnter", collider) is IEnumerator routine) car.StartCoroutine(routine);
	}

	/// <summary>
	/// During Build the engine prints nothing, so these shows and hides leave no output.
	/// </summary>
	static GameObject New(string name, bool active = true, string tag = "Untagged", GameObject parent = null) {
		var o = new GameObject(name) { tag = tag };
		o.SetActive(active);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// Called by Engine.Load with the scene already emptied. buttons is reset so a scene without a
	/// button script rejects clicks.
	/// </summary>
	static void Build(string scene) {
		New("ButtonSound").AddComponent<AudioSource>();
		buttons = null;
		if (scene == "Splash") New("Splash").AddComponent<Splash>();
		if (scene == "MainMenu") {
			var menu = New("MainMenu").AddComponent<MainMenu>();
			menu.SoundOffBtn = New("SoundOffBtn");
			menu.SoundOnBtn = New("SoundOnBtn", false);
			buttons = menu;
		}
		if (scene == "LevelsScene") {
			var list = New("LevelsScene").AddComponent<LevelsSceneScript>();
			list.Loading = New("Loading", false);
			// All twenty level buttons start locked, so the list script prints "interactable True"
			// for each level it opens.
			list.levels = Enumerable.Range(1, 20).Select(i => {
				var level = New("Level" + i);
				level.AddComponent<Button>().interactable = false;
				New("Glow", parent: level).AddComponent<TweenRotation>().enabled = false;
				New("Lock", parent: level).AddComponent<Image>();
				return level;
			}).ToArray();
			buttons = list;
		}
		// Matches Level1 to Level20 but not LevelsScene, which shares the prefix.
		if (scene.StartsWith("Level") && scene != "LevelsScene") buttons = BuildLevel();
	}

	/// <summary>Every level has this layout: three checkpoints, Task1, Task2 and FinalTask, and one Hurdle.</summary>
	static GamePlayButtons BuildLevel() {
		var canvas = New("Canvas");
		var play = canvas.AddComponent<GamePlayButtons>();
		play.Hits = 3;
		play.HitText = New("HitText").AddComponent<Text>();
		play.PausePanel = New("PausePanel", false);
		play.Loading = New("Loading", false);
		var states = canvas.AddComponent<GameStates>();
		states.LevelCompPanel = New("LevelCompPanel", false);
		states.LevelFailPanel = New("LevelFailPanel", false);
		var timer = canvas.AddComponent<timerscript>();
		timer.time = 60;
		timer.timetext = New("timetext").AddComponent<Text>();

		var tasks = new[] { New("Task1", tag: "Task"), New("Task2", tag: "Task"), New("FinalTask", tag: "FinalTask") };
		foreach (var task in tasks) task.AddComponent<Collider>();
		var arrow1 = New("Arrow1");
		arrow1.AddComponent<Arrow1>();
		var arrow2 = New("Arrow2", false);
		arrow2.AddComponent<Arrow2>();
		// Ten hidden cars tagged Player, set by reflection into public fields Car1 to Car10 of
		// GamePlayButtons.
		for (var i = 1; i <= 10; i++) {
			var car = New("Car" + i, false, "Player");
			var vehicle = car.AddComponent<VehicleScript>();
			vehicle.Tasks = tasks;
			vehicle.Arrow1 = arrow1;
			vehicle.Arrow2 = arrow2;
			car.AddComponent<RCC_CarControllerV3>();
			car.AddComponent<Rigidbody>();
			typeof(GamePlayButtons).GetField("Car" + i).SetValue(play, car);
		}

		New("RCCCamera").AddComponent<RCC_Camera>();
		New("RCC_FixedCamera").AddComponent<RCC_FixedCamera>();
		New("Coin").AddComponent<AudioSource>();
		New("Complete").AddComponent<AudioSource>();
		New("Admob", tag: "Admob").AddComponent<AdmobAds>();
		New("Hurdle", tag: "Hurdle").AddComponent<Collider>();
		return play;
	}
}

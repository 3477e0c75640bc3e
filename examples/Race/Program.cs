// The host's part: builds each level that the scripts load, as the engine's scenes would, and plays one round.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.example.googleplayplugin;

public class Levels {
	/// <summary>
	/// Each name is one that the scripts pass to Application.LoadLevel. Its builder runs at the end
	/// of the Host.Frame in which the load was asked for, after every object of the previous level
	/// has been destroyed. The two result levels hold only a menu script.
	/// </summary>
	public static void Register() {
		Host.Level("Menu", Menu);
		Host.Level("FinalTrack", FinalTrack);
		Host.Level("SuccessMenue", () => Dress(new GameObject("Menu").AddComponent<ResultMenu>()));
		Host.Level("EndMenue", () => Dress(new GameObject("Menu").AddComponent<RetryMenu>()));
	}

	// Gives a script's public styles (named after their fields) and blank textures, as a scene does.
	static T Dress<T>(T script) {
		// GetFields sees only public fields. A GUIStyle gets its field's name, which Buttons
		// matches, so a button can be pressed by its style name. Textures are sized by field name:
		// bg 1280x800, title 900x400, sel_mode 1280x200, any other 100x100.
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(script, new GUIStyle { name = f.Name });
			else if (f.FieldType == typeof(Texture))
				f.SetValue(script, f.Name == "bg" ? new Texture(1280, 800) : f.Name == "title" ? new Texture(900, 400) : f.Name == "sel_mode" ? new Texture(1280, 200) : new Texture(100, 100));
		return script;
	}

	/// <summary>
	/// The parent must be set before localPosition. The parent setter keeps the world position, so
	/// the new object is attached at the origin and then placed at x, y, z relative to the parent.
	/// In the other order, x, y, z would stay in world space.
	/// </summary>
	static GameObject Child(GameObject parent, string name, float x, float y, float z) {
		var o = new GameObject(name);
		o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// The bar starts at x scale .5, the top of the 0 to 0.5 range that player_car clamps to, 2
	/// units above the car.
	/// </summary>
	static GameObject Bar(GameObject car) {
		var bar = Child(car, "speedBar", 0, 2, 0);
		bar.transform.localScale = new Vector3(.5f, .1f, .1f);
		return bar;
	}

	static void Menu() {
		Dress(new GameObject("Menu").AddComponent<CarSelectMenu>());
		// AdmobInterstitial is the script that reaches playads. Main counts frames until its first
		// display.
		new GameObject("Ads").AddComponent<AdmobInterstitial>();
	}

	static void FinalTrack() {
		// CarDamage sits on the same object as player_car, so the power_get it sends has a
		// receiver. The two child colliders sit 2 units ahead and behind.
		var car = new GameObject("Mustang") { tag = "MyCar" };
		car.transform.position = new Vector3(0, 0, -20);
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>();
		car.AddComponent<CarDamage>();
		car.AddComponent<player_car>().speedBar = Bar(car);
		Child(car, "frontcol", 0, 0, 2).AddComponent<Collider>();
		Child(car, "rearcol", 0, 0, -2).AddComponent<Collider>();

		// Host.Prefab takes the bullet out of Host.objects, so Frame never runs its scripts.
		// ai_car fires copies named mgun(Clone), and these share the two AudioClip objects because
		// components are copied field by field.
		var bullet = Host.Prefab(new GameObject("mgun"));
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<AudioSource>();
		var shot = bullet.AddComponent<bullet_sript>();
		shot.fireSound = new AudioClip { name = "fire" };
		shot.impactSound = new AudioClip { name = "impact" };
		// aag stays empty. Its clones, aag(Clone), mark a crashed car for Main and the tests.
		var aag = Host.Prefab(new GameObject("aag"));

		// Each waypoint's trigger names the target that follows it, so the three make a circuit.
		var waypoints = new[] { "next_target_2", "next_target_3", "next_target_1" }.Select((name, i) => {
			var w = new GameObject(name);
			// i=0 gives (0, 0, 60), i=1 gives (60, 0, 60) and i=2 gives (60, 0, 0), each with a
			// trigger radius of 3.
			w.transform.position = new Vector3(i == 0 ? 0 : 60, 0, i == 2 ? 0 : 60);
			w.AddComponent<Collider>().radius = 3;
			return w.transform;
		}).ToArray();
		// finish line holds the collider and GameEndMenue, whose laps1 to laps5 count crossings.
		// The separate Finish object holds the Finish script.
		var finish = new GameObject("finish line") { tag = "Finish" };
		finish.transform.position = new Vector3(0, 0, 20);
		finish.AddComponent<Collider>();
		finish.AddComponent<GameEndMenue>();
		Dress(new GameObject("Finish").AddComponent<Finish>());

		var names = new[] { "ai_long car", "ai_yellow cab", "ai_white car", "ai_suv" };
		for (int i = 0; i < names.Length; i++) {
			var o = new GameObject(names[i]);
			// i * 10 - 15 puts the four cars at x -15, -5, 5 and 15 on z 0, between the player at
			// z -20 and the finish line at z 20.
			o.transform.position = new Vector3(i * 10 - 15, 0, 0);
			o.AddComponent<Rigidbody>();
			o.AddComponent<Collider>();
			o.AddComponent<NavMeshAgent>();
			var ai = o.AddComponent<ai_car>();
			ai.fire1 = bullet;
			ai.speedBar = Bar(o);
			ai.spawnPoint1 = Child(o, "spawn1", -.5f, 0, 2.5f);
			ai.spawnPoint2 = Child(o, "spawn2", .5f, 0, 2.5f);
			var agent = o.AddComponent<sample_agent>();
			agent.aag = aag;
			// Every agent gets the waypoints in the same order, so each one starts toward
			// next_target_2 at (0, 0, 60).
			agent.target1 = waypoints[0];
			agent.target2 = waypoints[1];
			agent.target3 = waypoints[2];
		}
	}

	// Runs a frame, printing the level when one loads.
	static void Step() {
		// A load asked for during Frame is applied at its end, so comparing the level before and
		// after is enough to notice it.
		var level = Host.level;
		Host.Frame();
		if (Host.level != level) Console.WriteLine("-- level " + Host.level);
	}

	/// <summary>
	/// The condition is checked before every frame, so no frame runs if it already holds.
	/// </summary>
	static void Play(Func<bool> until) {
		while (!until()) Step();
	}

	// Where the last frame drew the button with this text or style.
	public static IEnumerable<Rect> Buttons(string button) {
		// Host.draws is cleared before each Frame's GUI pass, so this sees only the last frame's
		// OnGUI calls.
		return Host.draws.Where(d => d.text == button || d.style != null && d.style.name == button).Select(d => d.rect);
	}

	/// <summary>
	/// The first Step makes draws show the current screen, and First throws if the button was not
	/// drawn. Host.Click only records the point; GUI.Button reads it in the next frame's OnGUI, so
	/// the second Step does the press.
	/// </summary>
	static void Press(string button) {
		Step();
		var rect = Buttons(button).First();
		Console.WriteLine("press " + button);
		Host.Click(rect.center.x, rect.center.y);
		Step();
	}

	static void Main() {
		Register();
		// Register must come first, since Host.Load only logs for a name without a builder.
		// LoadLevel just marks the level, and the next Step builds it.
		Application.LoadLevel("Menu");
		Step();
		int frames = 0;
		for (; playads.displays == 0; frames++) Step();
		Console.WriteLine("interstitial shown after " + frames + " frames");
		// After SUV, which stores carnum and loads FinalTrack, the extra Frame runs Start on the
		// new level's scripts.
		Press("play");
		Press("mode_ta");
		Press("next");
		Press("SUV");
		Console.WriteLine("carnum " + PlayerPrefs.GetInt("carnum"));
		Host.Frame();

		var car = GameObject.Find("Mustang");
		var suv = GameObject.Find("ai_suv");
		// The player is put 8 units ahead of ai_suv on z, and ai_suv fires at it. Shots are found
		// as the clones named mgun(Clone).
		car.transform.position = suv.transform.position + new Vector3(0, 0, 8);
		Func<GameObject[]> shots = () => Host.objects.Where(o => o.name == "mgun(Clone)").ToArray();
		Play(() => shots().Length == 2);
		Step();
		// Host.Collide sends OnCollisionEnter both ways, so the shot plays its impact sound and
		// the player's scripts react.
		Host.Collide(shots()[0], car);
		Console.WriteLine("ai_suv fired 2 shots, heard: " + string.Join(", ", shots().SelectMany(s => s.GetComponent<AudioSource>().played).Select(c => c.name)));
		Console.WriteLine("player hit: velocity " + car.GetComponent<Rigidbody>().velocity + ", health bar " + car.GetComponent<player_car>().speedBar.transform.localScale.x.ToString("F2"));

		var white = GameObject.Find("ai_white car");
		for (int i = 0; i < 3; i++) {
			// Each rocket is a new bare object named rl_bullet, given one frame to take effect.
			Host.Collide(new GameObject("rl_bullet"), white);
			Host.Frame();
			Console.WriteLine("ai_white car health bar " + white.GetComponent<ai_car>().speedBar.transform.localScale.x.ToString("F2"));
		}
		// The cast uses Object's bool operator, which gives false when no aag clone exists.
		Console.WriteLine("ai_white car crashed: " + (bool)GameObject.Find("aag(Clone)"));

		var longCar = GameObject.Find("ai_long car");
		var waypoint = GameObject.Find("next_target_2");
		// The loop stops within 3 units, the waypoint's trigger radius. The trigger is then sent
		// by hand, because Frame moves agents but checks no overlaps.
		Play(() => (longCar.transform.position - waypoint.transform.position).magnitude < 3);
		Host.Trigger(longCar, waypoint);
		Console.WriteLine("ai_long car reached next_target_2 at " + longCar.transform.position);
		Host.Frame();
		Console.WriteLine("ai_long car heads for " + longCar.GetComponent<NavMeshAgent>().destination);

		var finish = GameObject.Find("finish line");
		// Two player crossings finish the race, and the following Step applies the load of
		// SuccessMenue.
		for (int lap = 1; lap <= 2; lap++) {
			Host.Trigger(car, finish);
			Console.WriteLine("player lap " + finish.GetComponent<GameEndMenue>().laps1);
		}
		Step();

		Press("playAgain");
		Host.Frame();
		// The reload destroyed the old finish line, so it is looked up again. Two crossings by
		// ai_yellow cab then bring the loss screen, whose more button quits.
		finish = GameObject.Find("finish line");
		for (int lap = 1; lap <= 2; lap++) {
			Host.Trigger(GameObject.Find("ai_yellow cab"), finish);
			Console.WriteLine("ai_yellow cab lap " + finish.GetComponent<GameEndMenue>().laps3);
		}
		Step();
		Press("more");
		Console.WriteLine("quit: " + Host.quit);
	}
}

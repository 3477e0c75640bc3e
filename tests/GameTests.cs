/*
 * Checks the menu, race and combat scripts end to end by loading levels, pressing drawn buttons,
 * sending contacts and counting frames of Time.deltaTime, 0.02 seconds. Host, PlayerPrefs, Screen
 * and playads keep static state between tests, so the assembly turns off parallel runs. The
 * constructor resets most of that state before every test. A load or a click takes effect only in
 * a later Host.Frame, so Load and Press each run two frames. Timed checks turn seconds into frames
 * through Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.example.googleplayplugin;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the scripts on the example's levels through the stand-in's frames, clicks and contacts.
public class GameTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every one; Register
	/// only overwrites the same builders, and playads.displays is left to grow.
	/// </summary>
	public GameTests() {
		Levels.Register();
		PlayerPrefs.DeleteAll();
		Host.log.Clear();
		Host.quit = false;
		Screen.width = 1280;
		Screen.height = 800;
	}

	/// <summary>
	/// LoadLevel only marks the level. The first frame builds it, and the second runs Start, Update
	/// and OnGUI so that its buttons are in Host.draws.
	/// </summary>
	static void Load(string level) {
		Application.LoadLevel(level);
		Host.Frame();
		Host.Frame();
	}

	static bool Drawn(string button) { return Levels.Buttons(button).Any(); }

	/// <summary>
	/// GUI.Button reads the click during the first frame, then the click is cleared. The second
	/// frame draws the screen that results, or starts a level that the click asked for.
	/// </summary>
	static void Press(string button) {
		var rect = Levels.Buttons(button).First();
		Host.Click(rect.center.x, rect.center.y);
		Host.Frame();
		Host.Frame();
	}

	/// <summary>
	/// Rounds to whole frames: .18 s is 9 frames, .3 s is 15 and 9 s is 450.
	/// </summary>
	static void Run(float seconds) {
		for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--) Host.Frame();
	}

	/// <summary>
	/// Textures drawn with a rect below the top edge (y &gt; 0), in draw order.
	/// </summary>
	static Texture[] Markers() { return Host.draws.Where(d => d.texture != null && d.rect.y > 0).Select(d => d.texture).ToArray(); }
	static GameObject[] Named(string name) { return Host.objects.Where(o => o.name == name).ToArray(); }
	static float Bar(GameObject car) { return car.GetComponent<ai_car>().speedBar.transform.localScale.x; }
	/// <summary>
	/// The hitter is a new bare object. Host.Collide ignores that its side has no script and logs
	/// nothing, so only the car's scripts react.
	/// </summary>
	static void Hit(GameObject car, string by) { Host.Collide(new GameObject(by), car); }

	[Fact]
	public void TitleScreen() {
		Load("Menu");
		// Each toggle stores 1 or 0 in PlayerPrefs and swaps the drawn button for its opposite.
		// more sets Host.quit, but the menu keeps drawing, so play still works afterwards.
		Press("m_on");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Press("m_off");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Press("s_on");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.True(Drawn("s_off") && Drawn("m_on"));
		Press("more");
		Assert.True(Host.quit);
		Press("play");
		Assert.True(Drawn("mode_dr"));
	}

	[Fact]
	public void MenuRules() {
		Load("Menu");
		// A click on no button changes nothing. With the screen at half size, the click at (320,
		// 259) then leads to three markers, all drawn as menu.select.
		Host.Click(200, 300);
		Host.Frame();
		Assert.True(Drawn("play"));
		Assert.False(Host.quit || PlayerPrefs.GetInt("music") != 0);
		Screen.width = 640;
		Screen.height = 400;
		Host.Click(320, 259);
		Host.Frame();
		Host.Frame();
		var menu = GameObject.Find("Menu").GetComponent<CarSelectMenu>();
		Assert.Equal(new[] { menu.select, menu.select, menu.select }, Markers());
	}

	[Fact]
	public void ModeScreen() {
		Load("Menu");
		Press("play");
		var menu = GameObject.Find("Menu").GetComponent<CarSelectMenu>();
		// mode_ta turns only the middle one of the three markers into menu.selected.
		Press("mode_ta");
		Assert.Equal(new[] { menu.select, menu.selected, menu.select }, Markers());
		Press("back");
		Assert.True(Drawn("play"));
		Press("play");
		Press("next");
		Assert.True(Drawn("Long Car"));
	}

	[Fact]
	public void CarScreen() {
		var cars = new[] { "MUSTANG", "SUV", "Yellow Cab", "White Car", "Long Car" };
		// The car buttons map to carnum in this order, 0 for MUSTANG up to 4 for Long Car, and
		// each one loads FinalTrack.
		for (int i = 0; i < cars.Length; i++) {
			Load("Menu");
			Press("play");
			Press("next");
			Press(cars[i]);
			Assert.Equal(i, PlayerPrefs.GetInt("carnum"));
			Assert.Equal("FinalTrack", Host.level);
		}
	}

	[Fact]
	public void RaceEnd() {
		Load("FinalTrack");
		var finish = GameObject.Find("finish line");
		// An object whose name is not one of the race cars counts no lap, even after two
		// crossings. The player's first crossing sets laps1 to 1, and the second loads
		// SuccessMenue.
		var stranger = new GameObject("ai_suv 2");
		stranger.AddComponent<Collider>();
		Host.Trigger(stranger, finish);
		Host.Trigger(stranger, finish);
		Host.Trigger(GameObject.Find("Mustang"), finish);
		Host.Frame();
		var laps = finish.GetComponent<GameEndMenue>();
		Assert.Equal(new[] { 1, 0, 0, 0, 0 }, new[] { laps.laps1, laps.laps2, laps.laps3, laps.laps4, laps.laps5 });
		Assert.Equal("FinalTrack", Host.level);
		Host.Trigger(GameObject.Find("Mustang"), finish);
		Host.Frame();
		Assert.Equal("SuccessMenue", Host.level);
		Load("FinalTrack");
		// Two crossings by ai_suv load the loss screen instead.
		Host.Trigger(GameObject.Find("ai_suv"), GameObject.Find("finish line"));
		Host.Trigger(GameObject.Find("ai_suv"), GameObject.Find("finish line"));
		Host.Frame();
		Assert.Equal("EndMenue", Host.level);
	}

	[Theory, InlineData("SuccessMenue"), InlineData("EndMenue")]
	public void WinAndLossScreens(string level) {
		Load(level);
		Press("playAgain");
		Assert.Equal("FinalTrack", Host.level);
		Load(level);
		Press("more");
		Assert.True(Host.quit);
	}

	[Fact]
	public void RestartButton() {
		Load("Menu");
		Press("play");
		Press("next");
		// After White Car is picked, the Finish script's buttonStyle button sets carnum back to 0
		// and reloads the track, which destroys the old Finish object.
		Press("White Car");
		var track = GameObject.Find("Finish");
		Press("buttonStyle");
		Assert.Equal(0, PlayerPrefs.GetInt("carnum"));
		Assert.False(track);
		Assert.Equal("FinalTrack", Host.level);
	}

	[Fact]
	public void PlayerDamage() {
		Load("FinalTrack");
		var car = GameObject.Find("Mustang");
		var bar = car.GetComponent<player_car>().speedBar.transform;
		Hit(car, "mgun(Clone)");
		// A machine-gun hit leaves the velocity at (0, 10000, 0) and the bar at .48. A rocket then
		// gives (0, 10001, 0) and .28, with the bar at x .28 * 2.1 - 1.05 = -0.462.
		Assert.Equal(new Vector3(0, 10000, 0), car.GetComponent<Rigidbody>().velocity);
		Assert.Equal(.48f, bar.localScale.x, 4);
		Hit(car, "rl_bullet");
		Assert.Equal(new Vector3(0, 10001, 0), car.GetComponent<Rigidbody>().velocity);
		Assert.Equal(.28f, bar.localScale.x, 4);
		Assert.Equal(.28f * 2.1f - 1.05f, bar.localPosition.x, 4);
		// No no-receiver log means that the power_get sent on the car found player_car.
		Assert.DoesNotContain(Host.log, l => l.Contains("no receiver"));
	}

	[Fact]
	public void OpponentCombat() {
		Load("FinalTrack");
		var suv = GameObject.Find("ai_suv");
		// With its agent off, ai_suv stays put, 8 units behind the player on z. Its first shot
		// comes .2 to .24 s in, and the next one .19 to .21 s later.
		suv.GetComponent<NavMeshAgent>().enabled = false;
		GameObject.Find("Mustang").transform.position = suv.transform.position + new Vector3(0, 0, 8);
		var times = new List<float>();
		for (float start = Time.time; times.Count < 2; ) {
			Host.Frame();
			if (Named("mgun(Clone)").Length > times.Count) times.Add(Time.time - start);
		}
		Assert.InRange(times[0], .2f, .24f);
		Assert.InRange(times[1] - times[0], .19f, .21f);

		Hit(suv, "mgun(Clone)");
		Host.Frame();
		Assert.Equal(.48f, Bar(suv), 4);
		Hit(suv, "rl_bullet");
		Host.Frame();
		Assert.Equal(.28f, Bar(suv), 4);
		Assert.Equal(.28f * 2.1f - 1.05f, suv.GetComponent<ai_car>().speedBar.transform.localPosition.x, 4);

		var agent = suv.GetComponent<NavMeshAgent>();
		var circuit = new[] { "next_target_2", "next_target_3", "next_target_1" };
		// Triggering each waypoint in circuit order turns the destination to the next one,
		// wrapping from next_target_1 back to next_target_2 through (i + 1) % 3. Only the finish
		// line raises check.
		for (int i = 0; i < circuit.Length; i++) {
			Host.Trigger(suv, GameObject.Find(circuit[i]));
			Run(.3f);
			Assert.Equal(GameObject.Find(circuit[(i + 1) % 3]).transform.position, agent.destination);
		}
		Assert.Equal(0, suv.GetComponent<ai_car>().check);
		Host.Trigger(suv, GameObject.Find("finish line"));
		Assert.Equal(1, suv.GetComponent<ai_car>().check);
	}

	[Fact]
	public void RayMeetingAnythingElseStartsAgain() {
		Load("FinalTrack");
		var suv = GameObject.Find("ai_suv");
		suv.GetComponent<NavMeshAgent>().enabled = false;
		var car = GameObject.Find("Mustang").transform;
		car.position = suv.transform.position + new Vector3(0, 0, 8);
		// After .1 s, a box sits between the cars for one frame and is then moved away. The wait
		// starts over: no shot after .18 s more, and one shot .04 s after that.
		Run(.1f);
		var box = new GameObject("box");
		box.AddComponent<Collider>();
		box.transform.position = suv.transform.position + new Vector3(0, 0, 5);
		Host.Frame();
		box.transform.position = new Vector3(0, 0, -100);
		Run(.18f);
		Assert.Empty(Named("mgun(Clone)"));
		Run(.04f);
		Assert.Single(Named("mgun(Clone)"));
	}

	[Fact]
	public void ShotPitchByModel() {
		Load("FinalTrack");
		// eulerAngles run from 0 to 360, so 359 is one degree the other way from 1.
		// Host.objects.Last() is the new shot, because Instantiate adds its copy at the end.
		foreach (var (car, pitch) in new[] { ("ai_long car", 2f), ("ai_white car", 1f), ("ai_suv", 359f) }) {
			var ai = GameObject.Find(car).GetComponent<ai_car>();
			ai.StartCoroutine(ai.fire1_call());
			Assert.Equal(pitch, Host.objects.Last().transform.eulerAngles.x, 3);
		}
	}

	[Fact]
	public void OpponentDriving() {
		Load("FinalTrack");
		var cab = GameObject.Find("ai_yellow cab");
		var agent = cab.GetComponent<NavMeshAgent>();
		var target = GameObject.Find("next_target_2").transform.position;
		float away = (target - cab.transform.position).magnitude;
		Host.Frame();
		// On its first frame the cab heads for next_target_2 with acceleration 8.2 and has moved
		// closer. After 9 s of frames, acceleration reads 50.
		Assert.Equal(8.2f, agent.acceleration, 4);
		Assert.Equal(target, agent.destination);
		Assert.True((target - cab.transform.position).magnitude < away);
		Run(9);
		Assert.Equal(50, agent.acceleration);
	}

	[Fact]
	public void HitPausesSteering() {
		Load("FinalTrack");
		var cab = GameObject.Find("ai_yellow cab");
		var agent = cab.GetComponent<NavMeshAgent>();
		// A machine-gun hit stops the cab's steering: the agent is still off and the cab unmoved
		// after 9 frames, the agent is on again 2 frames later, and the next frame leaves
		// acceleration at .1.
		Run(.2f);
		Hit(cab, "mgun(Clone)");
		var at = cab.transform.position;
		Run(.18f);
		Assert.False(agent.enabled);
		Assert.Equal(at, cab.transform.position);
		Run(.04f);
		Assert.True(agent.enabled);
		Host.Frame();
		Assert.Equal(.1f, agent.acceleration, 4);
	}

	[Fact]
	public void ThreeRocketsCrashOnce() {
		Load("FinalTrack");
		var cab = GameObject.Find("ai_yellow cab");
		// Two rockets do not crash the cab. After four there is exactly one aag clone, and for the
		// next second the agent stays off and the cab does not move.
		Hit(cab, "rl_bullet");
		Hit(cab, "rl_bullet");
		Assert.Empty(Named("aag(Clone)"));
		Hit(cab, "rl_bullet");
		Hit(cab, "rl_bullet");
		Assert.Single(Named("aag(Clone)"));
		var at = cab.transform.position;
		Run(1);
		Assert.False(cab.GetComponent<NavMeshAgent>().enabled);
		Assert.Equal(at, cab.transform.position);
	}

	[Fact]
	public void Bullet() {
		Load("FinalTrack");
		var ai = GameObject.Find("ai_suv").GetComponent<ai_car>();
		ai.StartCoroutine(ai.fire1_call());
		var shot = Host.objects.Last();
		Host.Frame();
		// After one frame the velocity is 30000 * .02 = 600, tilted by one degree: z = 600 cos 1°
		// ≈ 599.91 and y = 600 sin 1° ≈ 10.47.
		var velocity = shot.GetComponent<Rigidbody>().velocity;
		Assert.Equal(30000 * Time.deltaTime * Math.Cos(Math.PI / 180), velocity.z, 2);
		Assert.Equal(30000 * Time.deltaTime * Math.Sin(Math.PI / 180), velocity.y, 2);
		Host.Collide(shot, GameObject.Find("Mustang"));
		// The clone's AudioSource plays the fire clip when shot and the impact clip on contact.
		Assert.Equal(new[] { "fire", "impact" }, shot.GetComponent<AudioSource>().played.Select(c => c.name));
	}

	[Fact]
	public void Interstitial() {
		// displays is static and never reset, so the count is checked against its value when the
		// test starts.
		int shown = playads.displays;
		Load("Menu");
		Assert.Equal(shown + 1, playads.displays);
		Assert.Contains("Interstitial " + AdmobInterstitial.InterUnit_Id + " shown", Host.log);
		Run(.1f);
		Assert.Equal(shown + 1, playads.displays);
		// .1 s of frames showed no second ad. Setting canShowInterstitial lets the next frame show
		// one.
		GameObject.Find("Ads").GetComponent<AdmobInterstitial>().canShowInterstitial = true;
		Host.Frame();
		Assert.Equal(shown + 2, playads.displays);
	}

	[Fact]
	public void SkidMarkSection() {
		// A new markSection is serializable and all its vectors start at zero.
		var mark = new markSection();
		Assert.True(typeof(markSection).IsSerializable);
		Assert.Equal(new[] { Vector3.zero, Vector3.zero, Vector3.zero }, new[] { mark.pos, mark.normal, mark.posl });
		Assert.Equal(Vector3.zero, mark.posr);
		Assert.Equal(Vector4.zero, mark.tangent);
	}
}

// The host's part of the engine: builds the start menu (scene 0) and a level scene in code, runs
// frames from typed commands and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Keeps the loaded scene's objects in static fields that Do, Show and the tests read.
/// </summary>
public static class Game {

	public static int level;
	/// <summary>
	/// Null while a level is loaded, which is how Show and the click command tell the menu from a
	/// level.
	/// </summary>
	public static StartMenuRocket menu;
	/// <summary>
	/// Set only by BuildLevel and never cleared, so after a return to the menu these still point at
	/// the last level's objects.
	/// </summary>
	public static PlayerControl player;
	public static Turbo turbo;
	public static DroidAI droid;
	public static Zapem zap;
	public static Windforce wind;
	public static Switchactive switcher;
	public static Trapset trap;
	public static TrollHide troll;
	public static Starset star;
	/// <summary>
	/// Filled by Trigger and emptied on every Build, so enter and exit reach only the current
	/// scene's triggers.
	/// </summary>
	public static readonly Dictionary<string, GameObject> triggers = new Dictionary<string, GameObject>();
	public static readonly string[] rewardIcons = { "rewardTime", "rewardOrbs", "rewardCollectible" };

	public static void Main () {
		Load(0);
		Show();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			string error = Do(line);
			if (error != null) {
				Console.WriteLine(error);
			} else {
				Show();
			}
		}
	}

	public static void Load (int n) {
		// The hook must be set before Engine.Load, which empties the scene, calls build to refill
		// it and then starts its behaviours.
		Engine.build = Build;
		Engine.Load(n);
	}

	/// <summary>
	/// Runs one command, then one frame, or the frames of S seconds for "wait S". Returns what was
	/// wrong with the command, or null.
	/// </summary>
	public static string Do (string line) {
		// Empty entries are dropped, so extra spaces do no harm, and a blank line has no words and
		// falls to the default case.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : "";
		int frames = 1;
		switch (words.Length > 0 ? words[0] : "") {
		case "key":
			// Engine.Frame clears Input.key at its end, so the key counts as pressed for exactly
			// the one frame run below.
			if (arg.Length != 1 || !"r1234".Contains(arg)) return "unknown key: " + arg;
			Input.key = arg;
			break;
		case "click":
			int n;
			// The message goes to every behaviour on the planet, so GoPlanet alone decides, by its
			// enabled flag, whether a level loads.
			if (menu == null || !int.TryParse(arg, out n) || n < 0 || n > 3) return "no menu planet " + arg;
			menu.planets[n].gameObject.SendMessage("OnMouseDown");
			break;
		case "hold":
		case "release":
			Input.leftButton = words[0] == "hold";
			break;
		case "enter":
		case "exit":
			GameObject trigger;
			if (!triggers.TryGetValue(arg, out trigger)) return "no trigger " + arg + " here";
			if (words[0] == "enter") {
				// Enter also records the contact, so every later frame sends OnTriggerStay2D to
				// the trigger until exit removes it.
				Engine.Enter(trigger, player.GetComponent<Collider2D>());
			} else {
				Engine.Exit(trigger, player.GetComponent<Collider2D>());
			}
			break;
		case "wait":
			float seconds;
			if (!float.TryParse(arg, out seconds) || seconds <= 0) return "wait needs seconds: " + arg;
			// With deltaTime 1/60, wait 0.7 runs round(42.0) = 42 frames; a wait under 1/120
			// second rounds to 0 frames and runs none.
			frames = (int)MathF.Round(seconds / Time.deltaTime);
			break;
		default:
			return "unknown command: " + line;
		}
		for (int i = 0; i < frames; i++) {
			Engine.Frame();
		}
		return null;
	}

	static void Build (int n) {
		level = n;
		menu = null;
		triggers.Clear();
		Console.WriteLine("-- scene " + n + " loaded: " + (n == 0 ? "start menu" : "level"));
		if (n == 0) {
			BuildMenu();
		} else {
			BuildLevel();
		}
	}

	static void BuildMenu () {
		Add<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);
		menu = Add<StartMenuRocket>("menu");
		menu.planets = new Transform[4];
		menu.stars = new GUITexture[4];
		menu.rewards = new GameObject[4];
		menu.times = new GUIText[4];
		menu.lockedPlanets = Textures("locked");
		menu.ratings = Textures("rating");
		for (int i = 0; i < 4; i++) {
			GUITexture planet = Add<GUITexture>("planet" + i);
			planet.texture = new Texture { name = "planet" + i };
			planet.pixelInset = new Rect(0, 0, 64, 64);
			planet.transform.position = new Vector3(0.2f + 0.2f * i, 0.5f, 0);
			GoPlanet go = planet.gameObject.AddComponent<GoPlanet>();
			// Planet i loads scene i + 2, so planet 0 loads 2 and planet 3 loads 5; only planet
			// 0's GoPlanet starts enabled.
			go.level = i + 2;
			go.enabled = i == 0;
			menu.planets[i] = planet.transform;
			menu.stars[i] = Add<GUITexture>("stars" + i);
			menu.stars[i].enabled = false;
			menu.times[i] = Add<GUIText>("time" + i);
			menu.times[i].enabled = false;
			guiRewards reward = Add<guiRewards>("reward" + i);
			reward.level = i;
			// The menu tests pin these edges: time 119 and fuel 11 show yes icons, while time 120
			// and fuel 10 show no icons.
			reward.timeReq = 120;
			reward.orbReq = 10;
			Texture[] icons = "clock_no clock_yes orb_no orb_yes collectible_no collectible_yes".Split(' ').Select(t => new Texture { name = t }).ToArray();
			reward.goldClock_no = icons[0];
			reward.goldClock_yes = icons[1];
			reward.goldOrb_no = icons[2];
			reward.goldOrb_yes = icons[3];
			reward.collectible_no = icons[4];
			reward.collectible_yes = icons[5];
			// Show and the tests find these children again by name through FindChild, which
			// searches the whole scene for a matching parent.
			foreach (string icon in rewardIcons) {
				Add<GUITexture>(icon, reward.transform);
			}
			menu.rewards[i] = reward.gameObject;
		}
		menu.rocket = new GameObject("rocket").transform;
		menu.rocketRocket = Add<Renderer>("rocketRocket", menu.rocket).transform;
	}

	static void BuildLevel () {
		player = Add<PlayerControl>("player");
		// The collider is what enter and exit pass to triggers, and the body holds the velocity
		// that PlayerMove sets and Engine.Frame adds to the position each frame.
		player.gameObject.tag = "Player";
		player.gameObject.AddComponent<Collider2D>();
		player.gameObject.AddComponent<Rigidbody2D>();
		// The turbo test sees this as a bar 90 wide, and as 600 power and a bar 60 wide once one
		// boost has spent 300.
		player.currentboost = 900;

		GUITexture bar = Add<GUITexture>("boost bar");
		bar.pixelInset = new Rect(10, 10, 0, 16);
		bar.color = new Color(1, 1, 1, 1);
		bar.gameObject.AddComponent<AudioSource>();
		turbo = bar.gameObject.AddComponent<Turbo>();
		turbo.target = player.transform;
		turbo.playertit = player.gameObject;
		turbo.starboost = Enumerable.Range(1, 3).Select(i => new GameObject("boost star " + i)).ToArray();

		droid = Add<DroidAI>("droid");
		droid.aggro = true;
		zap = Trigger<Zapem>("zap", droid.transform);
		zap.gameObject.AddComponent<Renderer>();
		zap.playertit = player.gameObject;
		zap.stars = new GameObject("zap stars");
		zap.stars.SetActive(false);

		wind = Trigger<Windforce>("wind");
		// Turned 90 degrees, this trigger's right is (0, 1, 0), the direction in which the wind
		// test sees the player pushed.
		wind.transform.eulerAngles = new Vector3(0, 0, 90);
		wind.audio.volume = 0;
		wind.winduforce = 60;

		switcher = Trigger<Switchactive>("switch");
		switcher.gameObject.AddComponent<SpriteRenderer>();
		switcher.locklink = Add<SpriteRenderer>("lock").transform;

		trap = Trigger<Trapset>("trap");

		troll = Trigger<TrollHide>("troll");
		troll.gameObject.AddComponent<Animator>();
		troll.offsetx = 1;
		troll.offsety = 2;

		star = Add<Starset>("star");
		star.gameObject.AddComponent<Animator>();
		star.statean = 2;

		Add<TheEndOfLevel>("end of level");
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.scene, so everything built here takes
	/// part in frames; parent is only recorded on the transform.
	/// </summary>
	static T Add<T> (string name, Transform parent = null) where T : Component, new() {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		return g.AddComponent<T>();
	}

	static T Trigger<T> (string name, Transform parent = null) where T : Component, new() {
		T t = Add<T>(name, parent);
		t.gameObject.AddComponent<AudioSource>();
		triggers[name] = t.gameObject;
		return t;
	}

	static Texture[] Textures (string name) {
		return Enumerable.Range(0, 4).Select(i => new Texture { name = name + i }).ToArray();
	}

	static string Shown (bool shown, object what = null) {
		// A null or missing what gives shown plus a trailing space, which TrimEnd cuts back to
		// shown.
		return shown ? ("shown " + what).TrimEnd() : "hidden";
	}

	public static void Show () {
		if (menu != null) {
			for (int i = 0; i < 4; i++) {
				GUITexture planet = menu.planets[i].guiTexture;
				GoPlanet go = planet.GetComponent<GoPlanet>();
				Transform reward = menu.rewards[i].transform;
				Console.WriteLine("planet " + i + ": " + Shown(planet.enabled, planet.texture.name) + ", GoPlanet " + (go == null ? "gone" : go.enabled ? "enabled" : "disabled")
					+ "; stars " + Shown(menu.stars[i].enabled, menu.stars[i].texture?.name) + "; time " + Shown(menu.times[i].enabled, menu.times[i].text)
					+ "; reward " + Shown(menu.rewards[i].activeSelf, string.Join(" ", rewardIcons.Select(c => reward.FindChild(c).guiTexture.texture?.name))));
			}
			Console.WriteLine("rocket at " + menu.rocket.position + ", flame " + Shown(menu.rocketRocket.renderer.enabled));
		} else {
			// The velocity is the one PlayerMove set this frame; the position already includes
			// this frame's move by it.
			Console.WriteLine("player at " + player.transform.position + ", velocity " + player.rigidbody2D.velocity + ", limits " + player.minVelocity + " to " + player.maxVelocity + ", boost power " + player.currentboost);
			Console.WriteLine("boost bar " + turbo.guiTexture.pixelInset.width + " wide, " + turbo.guiTexture.color + ", boost stars " + turbo.starboost.Count(s => s.activeSelf));
			Console.WriteLine("zap " + Shown(zap.renderer.enabled) + ", droid aggro " + droid.aggro + ", recharging " + droid.recharging + ", zap stars " + Shown(zap.stars.activeSelf));
			Console.WriteLine("wind sound volume " + wind.audio.volume.ToString("0.00") + ", loop " + wind.audio.loop);
			Console.WriteLine("switch " + switcher.GetComponent<SpriteRenderer>().color + ", lock " + switcher.locklink.GetComponent<SpriteRenderer>().color + ", rotation " + switcher.transform.eulerAngles.z);
			Console.WriteLine("trap trapted " + trap.trapted + "; troll at " + troll.transform.position + ", unhide " + troll.GetComponent<Animator>().GetBool("unhide") + "; star statean " + star.GetComponent<Animator>().GetInteger("statean"));
		}
		// played is emptied after each printout, so each one lists only the sounds since the
		// previous Show.
		if (AudioSource.played.Count > 0) {
			Console.WriteLine("sounds played: " + string.Join(", ", AudioSource.played));
		}
		AudioSource.played.Clear();
	}
}

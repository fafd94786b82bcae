// Stand-in for the Unity engine: the frame loop, input, scene loading and saved prefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	// The host's side of the engine: it builds scenes through build and runs frames.
	public static class Engine {
		public static Action<int> build;
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static readonly Dictionary<GameObject, Collider2D> contacts = new Dictionary<GameObject, Collider2D>();
		internal static readonly List<(MonoBehaviour b, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(MonoBehaviour b, string method, IEnumerator r)> routines = new List<(MonoBehaviour, string, IEnumerator)>();
		internal static int next = -1;

		public static void Load (int level) {
			next = -1;
			scene.Clear();
			contacts.Clear();
			invokes.Clear();
			routines.Clear();
			build(level);
			Starts();
		}

		public static void Frame () {
			Time.time += Time.deltaTime;
			Starts();
			Each("FixedUpdate");
			Each("Update");
			foreach (var i in invokes.FindAll(i => i.at <= Time.time)) {
				invokes.Remove(i);
				i.b.Call(i.method);
			}
			foreach (var r in routines.ToList()) {
				if (!r.r.MoveNext()) {
					routines.Remove(r);
				}
			}
			foreach (var c in contacts.ToList()) {
				c.Key.SendMessage("OnTriggerStay2D", c.Value);
			}
			foreach (GameObject g in scene.Where(g => g.activeSelf)) {
				Rigidbody2D body = g.GetComponent<Rigidbody2D>();
				if (body != null) {
					g.transform.position += (Vector3)body.velocity * Time.deltaTime;
				}
			}
			Input.key = null;
			if (next >= 0) {
				Load(next);
			}
		}

		public static void Enter (GameObject trigger, Collider2D other) {
			contacts[trigger] = other;
			trigger.SendMessage("OnTriggerEnter2D", other);
		}

		public static void Exit (GameObject trigger, Collider2D other) {
			contacts.Remove(trigger);
			trigger.SendMessage("OnTriggerExit2D", other);
		}

		static void Starts () {
			foreach (MonoBehaviour b in Live().Where(b => !b.started)) {
				b.started = true;
				b.Call("Start");
			}
		}

		static void Each (string method) {
			foreach (MonoBehaviour b in Live().Where(b => b.started)) {
				b.Call(method);
			}
		}

		static List<MonoBehaviour> Live () {
			return scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}
	}

	// The host sets the key pressed this frame and whether the left button is held.
	public static class Input {
		public static string key;
		public static bool leftButton;

		/// <summary>
		/// Only one key can be down per frame in this stub, unlike Unity, where several keys can go
		/// down in the same frame.
		/// </summary>
		public static bool GetKeyDown (string name) { return name == key; }
		/// <summary>
		/// Buttons other than 0 are never held in this stub, unlike Unity, which also reports the
		/// right and middle buttons.
		/// </summary>
		public static bool GetMouseButton (int button) { return button == 0 && leftButton; }
	}

	public static class Application {
		public static void LoadLevel (int index) { Engine.next = index; }
	}

	// Kept as key=value lines in PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (File.Exists(file)) {
						foreach (string[] kv in File.ReadAllLines(file).Select(l => l.Split('='))) {
							values[kv[0]] = int.Parse(kv[1]);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) { return Values.GetValueOrDefault(key, defaultValue); }
		public static void SetInt (string key, int value) { Values[key] = value; }
		public static void Save () { File.WriteAllLines(file, Values.Select(kv => kv.Key + "=" + kv.Value)); }

		public static void DeleteAll () {
			Values.Clear();
			Save();
		}
	}
}

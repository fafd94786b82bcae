// Stand-in for the Unity engine: objects, components and the behaviours that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static void Destroy (Object obj) {
			// Destroy removes a component at once and throws for a GameObject in this stub, unlike
			// Unity, which destroys either after the current Update loop.
			Component c = (Component)obj;
			c.gameObject.components.Remove(c);
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return GetComponent<Transform>(); } }

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
				b.Call(methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public bool CompareTag (string tag) {
			return gameObject.tag == tag;
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add((this, methodName, Time.time + time));
		}

		public void CancelInvoke (string methodName) {
			Engine.invokes.RemoveAll(i => i.b == this && i.method == methodName);
		}

		public bool IsInvoking (string methodName) {
			return Engine.invokes.Exists(i => i.b == this && i.method == methodName);
		}

		/// <summary>
		/// Every yielded value, WaitForSeconds included, waits just one frame in this stub, unlike
		/// Unity, which honours the wait.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			Run(routine, null);
		}

		public void StartCoroutine (string methodName) {
			Run((IEnumerator)Call(methodName), methodName);
		}

		public void StopCoroutine (string methodName) {
			Engine.routines.RemoveAll(r => r.b == this && r.method == methodName);
		}

		void Run (IEnumerator routine, string methodName) {
			if (routine.MoveNext()) {
				Engine.routines.Add((this, methodName, routine));
			}
		}

		internal object Call (string methodName, object value = null) {
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) {
				return null;
			}
			return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		public Transform parent;

		float angle { get { return eulerAngles.z * MathF.PI / 180; } }
		public Vector3 right { get { return new Vector3(MathF.Cos(angle), MathF.Sin(angle), 0); } }
		public Vector3 up { get { return new Vector3(-MathF.Sin(angle), MathF.Cos(angle), 0); } }

		public Transform FindChild (string name) {
			GameObject child = Engine.scene.Find(g => g.transform.parent == this && g.name == name);
			return child == null ? null : child.transform;
		}

		public void Rotate (float x, float y, float z) {
			// Angles are never wrapped here, unlike Unity, whose eulerAngles read back within 0 to
			// 360.
			eulerAngles += new Vector3(x, y, z);
		}

		// Turns the transform about z so that its right points at the target.
		public void LookAt (Vector3 target) {
			eulerAngles.z = MathF.Atan2(target.y - position.y, target.x - position.x) * 180 / MathF.PI;
		}
	}

	public class Collider2D : Component {
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;

		public void AddForce (Vector2 force) {
			// Mass is ignored here, as if it were 1, unlike Unity, which divides the force by the
			// body's mass.
			velocity += force * Time.deltaTime;
		}
	}

	// There is no clip data: a clip lasts one second, or for as long as loop stays set.
	public class AudioSource : Behaviour {
		public static readonly List<string> played = new List<string>();
		public bool loop;
		bool on;
		float end, level = 1;

		public float volume { get { return level; } set { level = Mathf.Clamp(value, 0, 1); } }

		public bool isPlaying { get { return on && (loop || Time.time < end); } }

		public void Play () {
			on = true;
			end = Time.time + 1;
			played.Add(gameObject.name);
		}
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetInteger (string name, int value) { ints[name] = value; }
		public void SetBool (string name, bool value) { bools[name] = value; }
		public int GetInteger (string name) { return ints.GetValueOrDefault(name); }
		public bool GetBool (string name) { return bools.GetValueOrDefault(name); }
	}

	public class Texture : Object {
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color;
		public Rect pixelInset;
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	// A plain orthographic camera over a fixed 800x600 screen.
	public class Camera : Behaviour {
		public static Camera main;
		public float orthographicSize = 5;
		const float width = 800, height = 600;

		public Camera () {
			// Camera.main is the last camera constructed here, whatever its tag, unlike Unity,
			// which returns the first enabled camera tagged MainCamera.
			main = this;
		}

		public Vector3 ViewportToScreenPoint (Vector3 p) {
			return new Vector3(p.x * width, p.y * height, p.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			float unit = 2 * orthographicSize / height;
			return transform.position + new Vector3((p.x - width / 2) * unit, (p.y - height / 2) * unit, p.z);
		}
	}
}

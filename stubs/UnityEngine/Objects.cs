// A stand-in for the Unity engine: objects, components and their messages, written from the
// project's calls. Not the engine's code. No renderer and no physics: renderers and colliders
// only keep their state, and a box collider answers OverlapPoint.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object {
		internal bool destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }

		// False for null and for an object that has been destroyed.
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Player.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		public static Object Instantiate(Object original) {
			Object copy = original.Clone();
			copy.name = original.name + "(Clone)";
			return copy;
		}
		/// <summary>
		/// The rotation is ignored here, unlike Unity, which applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Instantiate(original);
			GameObject g = copy as GameObject;
			if(g)
				g.transform.position = position;
			return copy;
		}

		internal virtual Object Clone() { return (Object)MemberwiseClone(); }

		// Components of type T on the live, active objects.
		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach(GameObject g in Player.live)
				if(g.activeSelf)
					foreach(Component c in g.components)
						if(c is T t)
							found.Add(t);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Player.live.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get; private set; } = true;
		/// <summary>
		/// This only sets the flag, while Unity also sends OnEnable or OnDisable to the object's
		/// behaviours.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>
		/// Awake is not called here until the next Player.Frame, whereas Unity calls Awake at once
		/// when the object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in components)
				if(c is T t && !c.destroyed)
					return t;
			return null;
		}

		internal override Object Clone() {
			GameObject g = new GameObject(name);
			g.activeSelf = activeSelf;
			g.components.Clear();
			foreach(Component c in components) {
				Component copy = (Component)c.Clone();
				copy.gameObject = g;
				g.components.Add(copy);
			}
			return g;
		}

		// A message goes, by name, to each enabled behaviour of an active object, private methods too.
		internal void Send(string message, params object[] args) {
			foreach(Component c in components.ToArray())
				if(c is MonoBehaviour b)
					b.Send(message, args);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		/// <summary>
		/// The options are ignored here, whereas in Unity RequireReceiver logs an error when no
		/// method takes the message.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.Send(methodName); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	// With no parents here, local values are world values.
	public class Transform : Component {
		Vector3 m_eulerAngles;
		public Vector3 position { get; set; }
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 eulerAngles {
			get { return m_eulerAngles; }
			set { m_eulerAngles = new Vector3(Degrees(value.x), Degrees(value.y), Degrees(value.z)); }
		}
		static float Degrees(float a) { return a - 360 * (float)Math.Floor(a / 360); }
	}

	public class Behaviour : Component {
		internal bool awoken, started;
		/// <summary>
		/// Setting this sends no OnEnable or OnDisable here, unlike Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
		internal override Object Clone() {
			Behaviour copy = (Behaviour)base.Clone();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) { Player.Run(this, routine); }

		internal void Send(string message, params object[] args) {
			if(!enabled || destroyed || !gameObject.activeSelf)
				return;
			for(Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				var m = t.GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
				                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
				if(m != null) {
					m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
					return;
				}
			}
		}
	}

	public class Renderer : Component {
		public bool enabled { get; set; } = true;
	}
	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
	}
	public class MeshRenderer : Renderer {
		public Material sharedMaterial { get; set; }
	}
	public class MeshFilter : Component {
		public Mesh sharedMesh { get; set; }
	}
	public class TextMesh : Component {
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	public abstract class Collider2D : Behaviour {
		public abstract bool OverlapPoint(Vector2 point);
	}
	// The box around the object's position, moved by center.
	public class BoxCollider2D : Collider2D {
		public Vector2 center { get; set; }
		public Vector2 size { get; set; } = Vector2.one;
		public override bool OverlapPoint(Vector2 point) {
			// Scale and rotation are ignored here, while Unity's box follows the transform's scale
			// and rotation.
			return enabled && new Bounds(transform.position + center, new Vector3(size.x, size.y, float.PositiveInfinity)).Contains(point);
		}
	}
	public class Collision2D {
		public Collision2D(GameObject gameObject) { this.gameObject = gameObject; }
		public GameObject gameObject { get; private set; }
	}

	// One screen pixel is one world unit, from the camera's position.
	public class Camera : Behaviour {
		public static Camera main {
			get {
				foreach(Camera c in FindObjectsOfType<Camera>())
					if(c.enabled)
						return c;
				return null;
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + position; }
	}
}

// A stand-in for the Unity engine: the host's part, not an engine class. In Unity the player builds
// scenes, steps frames and reads the screen; here examples/Play and the tests do that through this
// class: one scene builder per index, the touches and keys that Input shows, and Frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Player {
		public static Action[] scenes = new Action[0];
		public static Touch[] touches = new Touch[0];
		public static List<KeyCode> keys = new List<KeyCode>();
		public static bool quit;

		internal static List<GameObject> live = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static List<Routine> routines = new List<Routine>();
		static int frame;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float time;
		}

		// Every live object, inactive ones too, in the order they were made.
		public static GameObject[] objects { get { return live.ToArray(); } }

		// What physics would send: OnTriggerEnter2D, OnCollisionEnter2D.
		public static void Send(GameObject target, string message, object argument) { target.Send(message, argument); }

		// One frame of the given length, in the engine's order.
		public static void Frame(float seconds) {
			frame++;
			Time.deltaTime = seconds;
			Time.time += seconds;

			foreach(MonoBehaviour b in Behaviours())
				if(!b.awoken && b.enabled && b.gameObject.activeSelf) {
					b.awoken = true;
					b.Send("Awake");
					b.Send("OnEnable");
				}
			foreach(MonoBehaviour b in Behaviours())
				if(b.awoken && !b.started && b.enabled && b.gameObject.activeSelf) {
					b.started = true;
					b.Send("Start");
				}
			foreach(MonoBehaviour b in Behaviours())
				b.Send("FixedUpdate");
			foreach(MonoBehaviour b in Behaviours())
				b.Send("Update");

			foreach(Routine r in routines.ToArray()) {
				if(!r.owner)
					routines.Remove(r);
				else if(frame > r.frame && Time.time >= r.time && !Advance(r))
					routines.Remove(r);
			}

			foreach(var d in doomed.ToArray())
				if(d.Value <= Time.time) {
					doomed.Remove(d);
					Remove(d.Key);
				}

			if(Application.loading >= 0) {
				foreach(GameObject g in live.ToArray())
					Remove(g);
				Application.loadedLevel = Application.loading;
				scenes[Application.loadedLevel]();
				Application.loading = -1;
			}
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			if(Advance(r))
				routines.Add(r);
		}

		// Runs a coroutine to its next yield: a null waits for the next frame, WaitForSeconds for
		// the first frame at least that long after.
		static bool Advance(Routine r) {
			if(!r.body.MoveNext())
				return false;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frame;
			r.time = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach(GameObject g in live)
				foreach(Component c in g.components)
					if(c is MonoBehaviour b)
						found.Add(b);
			return found;
		}

		static void Remove(Object o) {
			if(o.destroyed)
				return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if(g) {
				g.Send("OnDestroy");
				foreach(Component part in g.components)
					part.destroyed = true;
				live.Remove(g);
			} else if(c) {
				c.gameObject.components.Remove(c);
				if(c is MonoBehaviour b)
					b.Send("OnDestroy");
			}
			o.destroyed = true;
		}
	}
}

/*
 * Stand-in for the Unity engine, not the engine itself: the frame loop and the scene table that the
 * start program drives, in place of the Unity player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {

		// Every frame lasts this long, in seconds of game time at time scale 1.
		public const float step = 0.02f;

		// The objects of the loaded scene, children included, and those kept from earlier scenes.
		public static readonly List<GameObject> objects = new List<GameObject>();

		// Sounds, scene loads and Debug.Log lines, for the start program to print.
		public static readonly List<string> log = new List<string>();

		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static Dictionary<string, Action> scenes;
		internal static string nextScene;

		// Drops every object, kept ones too, and builds the first scene from the table.
		public static void Start(Dictionary<string, Action> table, string first) {
			objects.ForEach(Object.Destroy);
			objects.Clear();
			routines.Clear();
			Physics.touching.Clear();
			scenes = table;
			Time.timeScale = 1f;
			Load(first);
		}

		// The objects of the scene that are neither destroyed nor inactive.
		internal static IEnumerable<GameObject> Live() {
			return objects.Where(o => !o.destroyed && o.activeInHierarchy);
		}

		// Keeps a prefab, with its children, out of the scene, as Unity keeps it among the assets.
		public static GameObject Prefab(GameObject go) {
			objects.RemoveAll(o => Under(o.transform, go.transform));
			return go;
		}

		static bool Under(Transform t, Transform root) {
			return t != null && (t == root || Under(t.parent, root));
		}

		// One frame: Start before a script's first call, FixedUpdate and physics unless time stands
		// still, Update, the coroutines, OnGUI; then what was destroyed leaves and a scene asked for
		// is loaded. A click is a press and release at a pixel, y from the bottom.
		public static void Frame(Vector3? click) {
			Input.down = click.HasValue;
			Input.mousePosition = click ?? Input.mousePosition;
			GUI.click = click.HasValue ? new Vector2(click.Value.x, Screen.height - click.Value.y) : (Vector2?)null;
			Time.deltaTime = step * Time.timeScale;
			if (Time.timeScale > 0) {
				Call("FixedUpdate");
				Physics.Step();
			}
			Call("Update");
			foreach (var r in routines.ToArray()) {
				if (r.Key.destroyed || !r.Value.MoveNext()) {
					routines.Remove(r);
				}
			}
			GUI.drawn.Clear();
			Call("OnGUI");
			objects.RemoveAll(o => o.destroyed);
			objects.ForEach(o => o.components.RemoveAll(c => c.destroyed));
			if (nextScene != null) {
				string name = nextScene;
				nextScene = null;
				if (scenes.ContainsKey(name)) {
					objects.Where(o => !Root(o).kept).ToList().ForEach(Object.Destroy);
					objects.RemoveAll(o => o.destroyed);
					Load(name);
				}
				else {
					log.Add("Error: no scene named " + name);
				}
			}
			Input.down = false;
		}

		static GameObject Root(GameObject o) {
			return o.transform.parent == null ? o : Root(o.transform.parent.gameObject);
		}

		static void Load(string name) {
			Application.loadedLevelName = name;
			log.Add("Scene " + name + " loaded");
			scenes[name]();
		}

		static void Call(string method) {
			foreach (MonoBehaviour b in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray()) {
				if (!b.destroyed && b.gameObject.activeInHierarchy) {
					if (!b.started) {
						b.started = true;
						Send(b, "Start");
					}
					Send(b, method);
				}
			}
		}

		// Calls a script's method by name, public or private, as Unity does; as Unity does, what it
		// throws is logged and the game goes on.
		internal static void Send(MonoBehaviour b, string method, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				if (m != null && !b.destroyed) {
					m.Invoke(b, args);
				}
			}
			catch (TargetInvocationException e) {
				log.Add("Error in " + b.GetType().Name + "." + method + ": " + e.InnerException.Message);
			}
		}
	}
}

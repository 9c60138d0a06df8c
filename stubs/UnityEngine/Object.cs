/*
 * Stand-in for the Unity engine, not the engine itself: objects, components and transforms, with
 * only the members that the game's scripts and the start program call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		static bool Alive(Object o) {
			return !(o is null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			return Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		// Marked now, so nothing calls it again; taken out of the scene at the end of the frame.
		public static void Destroy(Object obj) {
			if (obj is GameObject go) {
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
				go.transform.children.ForEach(t => Destroy(t.gameObject));
			}
			else {
				obj.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}

		// Given a component (the scripts pass a Transform), its object is copied and the copy's
		// Transform is returned.
		public static Object Instantiate(Object original) {
			return Instantiate(original, null);
		}

		// The rotation is not kept: no script reads one back.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Instantiate(original, (Vector3?)position);
		}

		static Object Instantiate(Object original, Vector3? position) {
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			var made = new List<GameObject>();
			GameObject copy = Copy(go, null, made);
			if (position.HasValue) {
				copy.transform.position = position.Value;
			}
			made.ForEach(o => o.components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Send(b, "Awake")));
			return original is GameObject ? copy : copy.transform;
		}

		static GameObject Copy(GameObject original, Transform parent, List<GameObject> made) {
			var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			foreach (Component c in original.components) {
				Component k = c.Clone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			made.Add(copy);
			original.transform.children.ForEach(t => Copy(t.gameObject, copy.transform, made));
			return copy;
		}

		public static Object FindObjectOfType(Type type) {
			return Engine.Live().SelectMany(o => o.components).FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}
	}

	public class GameObject : Object {

		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool kept;

		// A new object joins the scene that is loaded.
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public static GameObject FindWithTag(string tag) {
			return Engine.Live().FirstOrDefault(o => o.CompareTag(tag));
		}

		// Awake is called at once while the object is in the scene.
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b && Engine.objects.Contains(this)) {
				Engine.Send(b, "Awake");
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
		}

		public GUIText guiText {
			get { return GetComponent<GUIText>(); }
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public GUIText guiText {
			get { return gameObject.GetComponent<GUIText>(); }
		}

		public GUITexture guiTexture {
			get { return gameObject.GetComponent<GUITexture>(); }
		}

		public Rigidbody rigidbody {
			get { return gameObject.GetComponent<Rigidbody>(); }
		}

		internal Component Clone() {
			return (Component)MemberwiseClone();
		}
	}

	// Position and angles only; a child's position follows its parent's, without turning with it.
	public class Transform : Component {

		internal Vector3 localPosition;
		internal Vector3 eulerAngles;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
			}
		}

		public void Rotate(float x, float y, float z) {
			eulerAngles += new Vector3(x, y, z);
		}

		public Transform FindChild(string name) {
			return children.FirstOrDefault(t => t.gameObject.name == name);
		}
	}

	public class MonoBehaviour : Component {

		internal bool started;

		// The routine runs to its first yield now, then on once a frame after Update.
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				Engine.routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
			}
		}
	}
}

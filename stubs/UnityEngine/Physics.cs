/*
 * Stand-in for the Unity engine, not the engine itself: gravity, boxes that meet, rays and the
 * camera. Boxes stay square to the world axes, and bodies pass through what they meet.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody : Component {

		public Vector3 velocity;
	}

	// A box of the given size about the object's position.
	public class BoxCollider : Component {

		public bool enabled = true;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal bool Overlaps(BoxCollider other) {
			Vector3 d = transform.position - other.transform.position;
			return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y && Math.Abs(d.z) * 2 < size.z + other.size.z;
		}

		// Where the ray enters the box, as a distance along it.
		internal float? Cast(Ray ray) {
			float near = 0f, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float a = (transform.position[i] - size[i] / 2 - ray.origin[i]) / ray.direction[i];
				float b = (transform.position[i] + size[i] / 2 - ray.origin[i]) / ray.direction[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : (float?)null;
		}
	}

	public class Collision {

		public GameObject gameObject;
	}

	public struct Ray {

		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {

		public BoxCollider collider;
	}

	public static class Physics {

		const float gravity = 9.81f;

		// The pairs of boxes that met in the last step.
		internal static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		static BoxCollider[] Boxes() {
			return Engine.Live().Select(o => o.GetComponent<BoxCollider>()).Where(c => c != null && c.enabled).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (BoxCollider box in Boxes()) {
				float? d = box.Cast(ray);
				if (d < best) {
					best = d.Value;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		// One fixed step: each body falls and moves; a box that starts to meet another tells both.
		internal static void Step() {
			foreach (Rigidbody body in Engine.Live().Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null).ToArray()) {
				body.velocity += new Vector3(0f, -gravity * Engine.step, 0f);
				body.transform.position += body.velocity * Engine.step;
				BoxCollider box = body.gameObject.GetComponent<BoxCollider>();
				foreach (BoxCollider other in Boxes().Where(c => box != null && c != box)) {
					if (!box.Overlaps(other)) {
						touching.Remove((box, other));
					}
					else if (touching.Add((box, other))) {
						Tell(body.gameObject, other.gameObject);
						Tell(other.gameObject, body.gameObject);
					}
				}
			}
		}

		static void Tell(GameObject go, GameObject other) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) {
				Engine.Send(b, "OnCollisionEnter", new Collision { gameObject = other });
			}
		}
	}

	// A perspective camera with a 60 degree field, turned by the pitch and yaw of its object.
	public class Camera : Component {

		static readonly float tan = MathF.Tan(MathF.PI / 6);
		static readonly float aspect = (float)Screen.width / Screen.height;

		public static Camera main {
			get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); }
		}

		static Vector3 Pitch(Vector3 v, float degrees) {
			float s = MathF.Sin(degrees * MathF.PI / 180), c = MathF.Cos(degrees * MathF.PI / 180);
			return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
		}

		static Vector3 Yaw(Vector3 v, float degrees) {
			float s = MathF.Sin(degrees * MathF.PI / 180), c = MathF.Cos(degrees * MathF.PI / 180);
			return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			var d = new Vector3((position.x / Screen.width * 2 - 1) * tan * aspect, (position.y / Screen.height * 2 - 1) * tan, 1f);
			return new Ray(transform.position, Yaw(Pitch(d, transform.eulerAngles.x), transform.eulerAngles.y).normalized);
		}

		// The pixel, y from the bottom, and the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 c = Pitch(Yaw(position - transform.position, -transform.eulerAngles.y), -transform.eulerAngles.x);
			return new Vector3((c.x / c.z / tan / aspect + 1) / 2 * Screen.width, (c.y / c.z / tan + 1) / 2 * Screen.height, c.z);
		}
	}
}

// Stand-in for the Unity engine's orthographic camera and 2D physics: bodies under gravity, box
// colliders and a point ray. Nothing is drawn.
using System;

namespace UnityEngine
{
	public class Camera : Component {
		public float orthographicSize = 5;
		/// <summary>
		/// The pixel size is fixed here, whereas Unity's camera takes it from the screen it renders
		/// to.
		/// </summary>
		public int pixelWidth = 800, pixelHeight = 480;

		public static Camera main {
			get {
				foreach (GameObject o in Host.objects) {
					if (o.activeSelf && o.tag == "MainCamera" && o.GetComponent<Camera>() != null) {
						return o.GetComponent<Camera>();
					}
				}
				return null;
			}
		}
		float width { get { return 2 * orthographicSize * pixelWidth / pixelHeight; } }
		public Vector3 ViewportToWorldPoint(Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - 0.5f) * width, c.y + (position.y - 0.5f) * 2 * orthographicSize, c.z + position.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / width + 0.5f) * pixelWidth, ((position.y - c.y) / (2 * orthographicSize) + 0.5f) * pixelHeight, position.z - c.z);
		}
	}

	public class Rigidbody2D : Component {
		public float gravityScale = 1;
		public float mass = 1;
		public Vector2 velocity;

		// A force acts over one 0.02 s physics step.
		public void AddForce(Vector2 force) {
			velocity.x += force.x * 0.02f / mass;
			velocity.y += force.y * 0.02f / mass;
		}
		internal void Step(float deltaTime) {
			velocity.y -= 9.81f * gravityScale * deltaTime;
			transform.position = transform.position + (Vector3)velocity * deltaTime;
		}
	}

	/// <summary>A box around the object's position.</summary>
	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
		public bool enabled = true;
	}

	public struct RaycastHit2D {
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit) {
			return hit.collider != null;
		}
	}

	public static class Physics2D {
		// Finds the active, enabled collider under the origin point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			foreach (GameObject o in Host.objects) {
				Collider2D box = o.GetComponent<Collider2D>();
				if (o.activeSelf && box != null && box.enabled && Math.Abs(origin.x - o.transform.position.x) <= box.size.x / 2 && Math.Abs(origin.y - o.transform.position.y) <= box.size.y / 2) {
					return new RaycastHit2D { collider = box };
				}
			}
			return new RaycastHit2D();
		}
	}
}

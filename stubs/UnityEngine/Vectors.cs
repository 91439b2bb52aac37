// Stand-in for the Unity engine's vectors and random numbers, with only what the game's scripts
// call.
using System;

namespace UnityEngine
{
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
		// Turns the direction by the share t of the angle between a and b, and blends the lengths.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			float la = a.magnitude, lb = b.magnitude;
			if (la == 0 || lb == 0) {
				return a * (1 - t) + b * t;
			}
			Vector3 from = a * (1 / la), to = b * (1 / lb);
			float cos = Math.Clamp(from.x * to.x + from.y * to.y + from.z * to.z, -1f, 1f);
			Vector3 side = to + from * -cos;
			float angle = (float)Math.Acos(cos) * t;
			Vector3 direction = side.magnitude == 0 ? from : from * (float)Math.Cos(angle) + side * ((float)Math.Sin(angle) / side.magnitude);
			return direction * (la * (1 - t) + lb * t);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// Max is never returned here, whereas Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}
}

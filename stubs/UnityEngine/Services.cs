// Stand-in for the Unity engine's time, input, saved settings, application and scene calls, and
// for the Android device behind Unity's Java bridge. Nothing here is the real engine or device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		internal static double now, levelStart;
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
	}

	public enum KeyCode { Z, Escape }

	public static class Input {
		public static Vector3 mousePosition;
		public static KeyCode? key;

		public static bool GetKeyDown(KeyCode code) {
			return key == code;
		}
	}

	/// <summary>Kept in memory: each start of the program is a fresh install.</summary>
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) {
			int value;
			values.TryGetValue(key, out value);
			return value;
		}
		public static void SetInt(string key, int value) {
			values[key] = value;
		}
		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}
	}

	public class AsyncOperation {
		public bool allowSceneActivation = true;
		internal int scene;
	}

	public static class Application {
		public static int loadedLevel { get { return Host.scene; } }

		public static void LoadLevel(int index) {
			SceneManagement.SceneManager.LoadScene(index);
		}
		public static AsyncOperation LoadLevelAsync(int index) {
			return Host.loading = new AsyncOperation { scene = index };
		}
		// Prints the address; nothing is opened here.
		public static void OpenURL(string url) {
			Console.WriteLine("open " + url);
		}
		public static void Quit() {
			Host.quit = true;
		}
	}

	/// <summary>
	/// The device answers Settings.Secure's "android_id" with the ANDROID_ID environment variable,
	/// or a fixed id when it is not set; every other Java object is a plain placeholder.
	/// </summary>
	public class AndroidJavaObject {
		readonly string className;

		// Off a device (no ANDROID_ID set) the bridge cannot reach Java and throws.
		public AndroidJavaObject(string className) {
			if (Environment.GetEnvironmentVariable("ANDROID_ID") == null) {
				throw new Exception("Android Java bridge called off an Android device: " + className);
			}
			this.className = className;
		}
		public T GetStatic<T>(string fieldName) {
			return (T)(object)new AndroidJavaObject(fieldName);
		}
		public T Call<T>(string methodName, params object[] args) {
			return (T)(object)new AndroidJavaObject(methodName);
		}
		public T CallStatic<T>(string methodName, params object[] args) {
			if (className == "android.provider.Settings$Secure" && methodName == "getString" && (string)args[1] == "android_id") {
				return (T)(object)Environment.GetEnvironmentVariable("ANDROID_ID");
			}
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager {
		public static void LoadScene(int sceneBuildIndex) {
			Host.next = sceneBuildIndex;
		}
	}
}

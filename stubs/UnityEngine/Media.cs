// Stand-in for the Unity engine's animator, audio and UI: they keep their values, and a one-shot
// sound prints its clip's name. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Component {
		readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) {
			values[name] = value;
		}
		public bool GetBool(string name) {
			bool value;
			values.TryGetValue(name, out value);
			return value;
		}
	}

	public class AudioClip {
		public string name;
	}

	public class AudioSource : Component {
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}
		public void Stop() {
			isPlaying = false;
		}
		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine("sound " + clip.name);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		float fill = 1;
		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp(value, 0f, 1f); }
		}
	}
}

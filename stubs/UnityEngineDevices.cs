// Stands in for the Unity engine: input, saved preferences, screen, camera, sound and what is
// drawn. Art and sounds are named placeholders; what would be heard goes to the engine's log.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode {
		A = 97
	}

	public enum TouchPhase {
		Began,
		Ended,
		Canceled
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// Set by the host for the current frame only.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static List<KeyCode> keysUp = new List<KeyCode>();

		public static bool GetKeyDown (KeyCode key) {
			return keysDown.Contains(key);
		}

		public static bool GetKeyUp (KeyCode key) {
			return keysUp.Contains(key);
		}
	}

	// Kept in a plain text file, a key=value line each, when the host names one.
	public static class PlayerPrefs {
		private static string file;
		private static Dictionary<string, string> prefs = new Dictionary<string, string>();

		public static void UseFile (string path) {
			file = path;
			prefs.Clear();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
					prefs[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		public static bool HasKey (string key) {
			return prefs.ContainsKey(key);
		}

		public static int GetInt (string key) {
			return HasKey(key) ? int.Parse(prefs[key]) : 0;
		}

		public static string GetString (string key) {
			return HasKey(key) ? prefs[key] : "";
		}

		public static void SetInt (string key, int value) {
			SetString(key, value.ToString());
		}

		public static void SetString (string key, string value) {
			prefs[key] = value;
			Save();
		}

		public static void DeleteAll () {
			prefs.Clear();
			Save();
		}

		static void Save () {
			if (file != null)
				File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Screen {
		public static int width = 720;
		public static int height = 1280;
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioClip : Object {
		public AudioClip (string name) {
			this.name = name;
		}
	}

	public class Texture : Object {
		public Texture (string name) {
			this.name = name;
		}
	}

	public class Material : Object {
		public Material (string name) {
			this.name = name;
		}
	}

	public class Font : Object {
		public Font (string name) {
			this.name = name;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying;

		// Plays until stopped: no clip has a length here.
		public void Play () {
			isPlaying = true;
			Engine.Log("sound " + clip.name + (pitch != 1 ? " at pitch " + pitch.ToString(System.Globalization.CultureInfo.InvariantCulture) : "") + (AudioListener.volume == 0 ? " (muted)" : ""));
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class Renderer : Component {
		public Material material;
	}

	public class TextMesh : Component {
		public string text;
		public Font font;
		public Color color = Color.white;
	}

	// Placed in the viewport (0..1) by its object's position; pixelInset is in pixels from there.
	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public Rect GetScreenRect () {
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest (Vector2 screenPosition) {
			return GetScreenRect().Contains(screenPosition);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public int fontSize = 14;
	}

	public class Button : Component {
	}
}

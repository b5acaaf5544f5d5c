// Stand-in for the Unity engine's materials, audio and UI, not the engine: plain holders of the values
// the scripts set; PlayClipAtPoint stands in for the speaker and prints the clip's name and volume.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(string name) {
			this.name = name;
		}

		public Material(Material source) {
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color GetColor(string name) {
			return colors.TryGetValue(name, out Color c) ? c : Color.white;
		}

		public void SetColor(string name, Color value) {
			colors[name] = value;
		}
	}

	// Each copy of a renderer gets its own material, as renderer.material gives in Unity.
	public class Renderer : Component {
		public Material material;

		internal override Component Clone() {
			Renderer copy = (Renderer)base.Clone();
			copy.material = new Material(material);
			return copy;
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class AudioSource : Component {
		public float volume = 1;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
			Console.WriteLine($"sound: {clip.name} {volume:F2}");
		}
	}

	public class RectTransform : Component {
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
		public int fontSize;
		public Color color = new Color(0, 0, 0, 1);
	}

	public class Image : Component {
		public Color color = Color.white;
	}
}

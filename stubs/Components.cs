// Stand-in for the Unity engine: lights, renderers, audio, UI and the other components and
// attributes that the game's scripts use. It is not Unity and renders nothing; it only lets the
// game's code run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class Material : Object { }

	public class Renderer : Behaviour
	{
		public Material sharedMaterial;
	}

	public class Camera : Behaviour { }

	public class Canvas : Behaviour { }

	public class Terrain : Behaviour { }

	public class Animator : Behaviour
	{
		public Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("Audio: " + name + " plays " + (clip == null ? "nothing" : clip.name));
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}

	public static class RenderSettings
	{
		public static Color fogColor { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Image : Behaviour { }
}

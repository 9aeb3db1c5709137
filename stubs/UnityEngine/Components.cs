// Stand-in for the Unity engine: assets (Sprite, AudioClip), Animator, AudioSource, TrailRenderer, and the UI
// components (namespace UnityEngine.UI). They keep their values; nothing draws or plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		/// <summary>A blank placeholder: the art is missing.</summary>
		public Rect textureRect = new Rect(0, 0, 100, 100);
	}
	public class AudioClip : Object { }

	public class Animator : Behaviour
	{
		/// <summary>Every trigger set, in order (there are no clips, so no animation events).</summary>
		public readonly List<string> triggers = new List<string>();
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute, loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Plays (from Awake, or Play) for duration seconds; nothing is drawn.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		float startTime = Time.time;
		public void Play() { startTime = Time.time; }
		public bool IsAlive() { return Time.time < startTime + duration; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public class TrailRenderer : Component
	{
		public float time;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		float value_;
		public float maxValue = 1;
		/// <summary>Kept within 0..maxValue.</summary>
		public float value { get { return value_; } set { value_ = Mathf.Clamp(value, 0, maxValue); } }
	}

	public class Button : Behaviour { }

	public class InputField : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>The scripts only name this namespace (a using); it holds the UI's event system.</summary>
	public class EventSystem : Behaviour { }
}

// Stand-in for the Unity engine's plain components (renderers, text, sound, animator, camera) and
// its UI types: they hold what the scripts set. Written from the scripts' calls; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		/// <summary>
		/// In Unity this means some camera renders the object. Here it only checks that the
		/// renderer is enabled and its object is active.
		/// </summary>
		public bool isVisible => enabled && gameObject.activeInHierarchy;
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public float startWidth, endWidth;
		[NonSerialized] Vector3[] points = new Vector3[0];
		public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int count) => positionCount = count;
		public void SetPosition(int index, Vector3 position) => points[index] = position;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class CanvasRenderer : Component
	{
		float alpha = 1f;
		public float GetAlpha() => alpha;
		public void SetAlpha(float value) => alpha = value;
	}

	/// <summary>Play marks the sound as playing until the next frame ends, unless it loops.</summary>
	public class AudioSource : Behaviour
	{
		static readonly List<AudioSource> playing = new List<AudioSource>();
		public bool loop;
		[NonSerialized] bool isOn;
		[NonSerialized] int playedFrame;
		public bool isPlaying => isOn && !IsDead;
		public void Play()
		{
			if (!isActiveAndEnabled) return;
			isOn = true;
			playedFrame = Time.frameCount;
			playing.Add(this);
		}
		public void Stop() { isOn = false; playing.Remove(this); }
		/// <summary>
		/// Unity keeps isPlaying true for the length of the clip. Here any sound that does not loop
		/// stops at the end of the frame it started in.
		/// </summary>
		internal static void EndFrame()
		{
			foreach (AudioSource a in playing.ToArray())
				if (a.IsDead || (!a.loop && a.playedFrame < Time.frameCount)) a.Stop();
		}
	}

	/// <summary>Remembers the triggers and bools that the scripts set.</summary>
	public class Animator : Behaviour
	{
		[NonSerialized] readonly HashSet<string> triggers = new HashSet<string>();
		[NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>
		/// A trigger set here stays set for good. Unity clears a trigger when a transition uses it.
		/// </summary>
		public void SetTrigger(string name) => triggers.Add(name);
		public bool HasTrigger(string name) => triggers.Contains(name);
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
	}

	/// <summary>Orthographic: 100 screen pixels a world unit at size 6.4, screen centre = position.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 6.4f;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in World.objects)
					if (g.InScene && g.activeInHierarchy && g.tag == "MainCamera" && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
		float PixelsPerUnit => Screen.height / (2f * orthographicSize);
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (s.x - Screen.width / 2f) / PixelsPerUnit, p.y + (s.y - Screen.height / 2f) / PixelsPerUnit, p.z + s.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			return new Vector3((w.x - p.x) * PixelsPerUnit + Screen.width / 2f, (w.y - p.y) * PixelsPerUnit + Screen.height / 2f, w.z - p.z);
		}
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
		float fill = 1f;
		/// <summary>Kept between 0 and 1.</summary>
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}
	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

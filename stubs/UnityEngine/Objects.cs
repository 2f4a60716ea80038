// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), written from what the game's scripts call; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }
		internal virtual bool IsDead => destroyed;

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.IsDead;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && IsDead;
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// ToString uses the type's short name, giving "Player (GameObject)", whereas Unity writes
		/// the namespace-qualified name, "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";

		/// <summary>Takes effect at the end of the frame, or t scaled seconds later.</summary>
		public static void Destroy(Object obj, float t = 0f) => World.ScheduleDestroy(obj, t);
		/// <summary>A copy at the original's place.</summary>
		public static T Instantiate<T>(T original) where T : Object => World.Instantiate(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => World.Instantiate(original, position, rotation);
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool isTemplate;
		[NonSerialized] bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Attach(Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
			World.objects.Add(this);
			foreach (Type t in types)
				if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		internal void Attach(Component c) { c.go = this; components.Add(c); }
		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool InScene => !destroyed && !transform.root.gameObject.isTemplate;

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			World.Refresh(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			World.Refresh(this);
			return c;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type t)
		{
			foreach (Component c in components)
				if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}
		/// <summary>On active objects only, this one first.</summary>
		public T GetComponentInChildren<T>()
		{
			if (activeInHierarchy)
			{
				Component c = GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			foreach (Transform child in transform.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default;
		}
		/// <summary>
		/// This walks every parent whether it is active or not, unlike Unity, whose
		/// GetComponentInParent&lt;T&gt;() without includeInactive skips inactive objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default;
		}
		/// <summary>Active scene objects only.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in World.objects)
				if (g.name == name && g.InScene && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		internal override bool IsDead => destroyed || go == null || go.destroyed;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type t) => go.GetComponent(t);
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; World.Refresh(go); }
		}
		public bool isActiveAndEnabled => isEnabled && go.activeInHierarchy;
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object wait;
		internal float resumeAt;
		internal bool realtime, done;
		internal int steppedFrame = -1;
	}
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	/// <summary>
	/// Script base: the engine calls Awake, OnEnable, Start, FixedUpdate, Update and OnDisable by
	/// name, private ones too.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, enabledState;

		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine, null);
		/// <summary>
		/// An unknown method name gives null silently in this stub, unlike Unity, which logs an
		/// error that the coroutine couldn't be started.
		/// </summary>
		public Coroutine StartCoroutine(string methodName)
		{
			var m = World.FindMethod(GetType(), methodName);
			return m == null ? null : World.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}
		public void StopCoroutine(string methodName) => World.StopCoroutines(this, methodName);
		public void StopAllCoroutines() => World.StopCoroutines(this, null);
		public void Invoke(string methodName, float time) => World.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => World.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => World.invokes.RemoveAll(i => i.owner == this);
		public void CancelInvoke(string methodName) => World.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = Quaternion.Normalized(value); }
		public Vector3 localScale { get => localScl; set => localScl = value; }
		public Vector3 position
		{
			get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
			set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
			set => localRot = Quaternion.Normalized(parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value);
		}
		public Vector3 lossyScale => parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Transform parent => parentTransform;
		public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPos + localRot * Vector3.Scale(localScl, p);
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}
		static float Div(float a, float b) => b == 0f ? 0f : a / b;
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public void Rotate(float x, float y, float z) => localRotation = localRot * Quaternion.Euler(x, y, z);
		public void Rotate(Vector3 euler) => Rotate(euler.x, euler.y, euler.z);

		public void SetParent(Transform newParent) => SetParent(newParent, true);
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			World.Refresh(gameObject);
		}
		internal void Detach() { parentTransform?.children.Remove(this); parentTransform = null; }
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// In this stub anchoredPosition is just localPosition's x and y, with anchors and pivot
		/// ignored, unlike Unity, where it is the pivot's offset from the anchor reference point.
		/// </summary>
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
	}
}

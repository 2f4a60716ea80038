// Stand-in for the Unity engine's player loop: scene loading, messages, coroutines, Invoke,
// Instantiate, deferred Destroy and the frame order. Written from what the game's scripts need;
// not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal class PendingInvoke { public MonoBehaviour owner; public string method; public float due, repeat; }
		class PendingDestroy { public Object target; public float due; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool loaded;
		static int building;

		internal static IEnumerable<MonoBehaviour> Scripts()
		{
			foreach (GameObject g in objects.ToArray())
				if (g.InScene)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour m && !m.IsDead) yield return m;
		}

		internal static MethodInfo FindMethod(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo found)) return found;
			for (Type k = t; k != null && found == null; k = k.BaseType)
				foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			return methods[(t, name)] = found;
		}

		/// <summary>Calls a message if the script has it; an exception is logged, as Unity does.</summary>
		internal static void Send(Component target, string name, object arg = null)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null || target.IsDead) return;
			try { m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { LogException(target, name, e.InnerException); }
		}
		internal static void LogException(Component target, string name, Exception e) =>
			Debug.LogError("Exception in " + target.GetType().Name + "." + name + ": " + e.GetType().Name + ": " + e.Message);

		/// <summary>
		/// Brings a hierarchy's scripts in line with its active state: Awake once, OnEnable and
		/// OnDisable on changes; deactivation stops coroutines.
		/// </summary>
		internal static void Refresh(GameObject g)
		{
			if (!loaded || building > 0 || !g.InScene) return;
			RefreshObject(g);
			foreach (Transform child in g.transform.children.ToArray()) Refresh(child.gameObject);
		}
		internal static void RefreshObject(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour m) || m.IsDead) continue;
				bool active = g.activeInHierarchy;
				if (active && !m.awoken)
				{
					m.awoken = true;
					Send(m, "Awake");
					active = g.activeInHierarchy && !m.IsDead;
				}
				if (active && m.enabled && !m.enabledState)
				{
					m.enabledState = true;
					Send(m, "OnEnable");
				}
				else if ((!active || !m.enabled) && m.enabledState)
				{
					m.enabledState = false;
					Send(m, "OnDisable");
				}
				if (!g.activeInHierarchy) StopCoroutines(m, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)owner && (name == null || c.methodName == name)) c.done = true;
		}
		static void Step(Coroutine c)
		{
			c.steppedFrame = Time.frameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { LogException(c.owner, c.methodName ?? "coroutine", e); more = false; }
			if (!more) { c.done = true; return; }
			c.wait = c.routine.Current;
			c.realtime = c.wait is WaitForSecondsRealtime;
			if (c.wait is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
			if (c.wait is WaitForSecondsRealtime r) c.resumeAt = Time.unscaledTime + r.seconds;
		}
		static void StepCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.IsDead || c.steppedFrame == Time.frameCount) continue;
				if (c.wait is Coroutine inner && !inner.done) continue;
				// WaitForEndOfFrame and WaitForFixedUpdate resume only in the next frame's pass
				// after Update, unlike Unity, which resumes them at the end of the same frame and
				// after the next FixedUpdate.
				if ((c.wait is WaitForSeconds && Time.time < c.resumeAt) || (c.realtime && Time.unscaledTime < c.resumeAt)) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done || c.owner.IsDead);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
			invokes.Add(new PendingInvoke { owner = owner, method = method, due = Time.time + time, repeat = repeat });
		static void RunInvokes()
		{
			foreach (PendingInvoke i in invokes.ToArray())
			{
				if (i.owner.IsDead) { invokes.Remove(i); continue; }
				if (Time.time < i.due - 1e-4f || !invokes.Contains(i)) continue;
				if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
				Send(i.owner, i.method);
			}
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null)) destroys.Add(new PendingDestroy { target = obj, due = Time.time + t });
		}
		static void RunDestroys()
		{
			foreach (PendingDestroy d in destroys.ToArray())
			{
				if (Time.time < d.due - 1e-4f) continue;
				destroys.Remove(d);
				if (d.target is GameObject g) DestroyNow(g, true);
				else if (d.target is Component c && !c.IsDead)
				{
					// Destroying a script here sends OnDisable but never OnDestroy, which Unity
					// also calls.
					if (c is MonoBehaviour m && m.enabledState) { m.enabledState = false; Send(m, "OnDisable"); }
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
		}
		/// <summary>
		/// No script gets OnDestroy when its object is destroyed here, unlike Unity.
		/// </summary>
		internal static void DestroyNow(GameObject g, bool messages)
		{
			if (g.destroyed) return;
			foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject, messages);
			foreach (Component c in g.components)
				if (c is MonoBehaviour m && m.enabledState)
				{
					m.enabledState = false;
					if (messages) Send(m, "OnDisable");
					else try { FindMethod(m.GetType(), "OnDisable")?.Invoke(m, null); } catch (Exception) { }
				}
			g.transform.Detach();
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			objects.Remove(g);
		}

		internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component, Component)>();
			building++;
			GameObject copy = CloneTree(source, map, pairs);
			copy.name = source.name + "(Clone)";
			foreach (var (from, to) in pairs) CopyFields(from, to, map);
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			building--;
			Refresh(copy);
			return (T)map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			g.tag = src.tag;
			g.layer = src.layer;
			g.SetActive(src.activeSelf);
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in src.transform.children)
				if (!child.gameObject.destroyed)
					CloneTree(child.gameObject, map, pairs).transform.SetParent(g.transform, false);
			return g;
		}

		/// <summary>
		/// Copies what Unity serializes: every setting of a built-in component, and the public and
		/// [SerializeField] fields of a script; references inside the copied hierarchy point at the copies.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type k = from.GetType(); k != typeof(Object); k = k.BaseType)
			{
				bool engine = k.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in list) n.Add(Remap(e, map));
				return n;
			}
			// Any other reference, such as a class instance or a dictionary, is shared between the
			// original and the copy, unlike Unity, which deep-copies serializable classes and
			// drops types it can't serialize.
			return value;
		}

		internal static void Clear()
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null) DestroyNow(g, false);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			resources.Clear();
			Physics2D.Clear();
			Input.Clear();
			Time.Clear();
			loaded = false;
		}

		/// <summary>
		/// One frame of 0.02 s: scene load (first frame), Start, FixedUpdate and physics, Update,
		/// Invoke, coroutines, then the frame end (destroys, sounds).
		/// </summary>
		internal static void Frame()
		{
			if (!loaded)
			{
				loaded = true;
				foreach (GameObject g in objects.ToArray())
					if (g.InScene) RefreshObject(g);
			}
			Input.BeginFrame();
			Time.BeginFrame();
			RunStarts();
			if (Time.timeScale > 0f)
			{
				foreach (MonoBehaviour m in Scripts()) if (m.started && m.enabledState) Send(m, "FixedUpdate");
				Physics2D.Step();
			}
			// No LateUpdate message follows Update in this stub, unlike Unity.
			foreach (MonoBehaviour m in Scripts()) if (m.started && m.enabledState) Send(m, "Update");
			RunInvokes();
			StepCoroutines();
			RunDestroys();
			AudioSource.EndFrame();
		}
		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour m in Scripts())
					if (m.enabledState && !m.started) { m.started = true; any = true; Send(m, "Start"); }
			}
		}
	}
}

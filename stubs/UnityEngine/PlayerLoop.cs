// Stand-in for the game engine's player loop: the life cycle of objects, their messages and
// coroutines, destruction at the end of the frame, and copies of objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Each frame flushes pending destroys, calls Start and then Update with physics between them,
	/// resumes due coroutines and flushes again; unlike Unity, the loop calls no FixedUpdate,
	/// LateUpdate, OnEnable, OnDisable or OnDestroy.
	/// </summary>
	internal static class PlayerLoop
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int building;

		internal static void Clear()
		{
			foreach (GameObject go in Live())
			{
				if (go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			routines.Clear();
			pendingDestroy.Clear();
		}

		internal static List<GameObject> Live()
		{
			return objects.FindAll(go => !go.destroyed);
		}

		internal static void Frame()
		{
			FlushDestroyed();
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!mb.started && mb.awoken && mb.enabled && Runs(mb))
				{
					mb.started = true;
					Invoke(mb, "Start", false);
				}
			}
			Physics2D.Simulate();
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.started && mb.enabled && Runs(mb))
				{
					Invoke(mb, "Update", false);
				}
			}
			foreach (Coroutine co in routines.ToArray())
			{
				if (!co.stopped && (co.waitsFrame ? Time.frameCount >= co.wakeFrame : Time.timeDouble + 1e-6 >= co.wakeTime))
				{
					Advance(co);
				}
			}
			FlushDestroyed();
		}

		/// <summary>What was destroyed since the last frame (in Awake, on a load) goes before any Start.</summary>
		static void FlushDestroyed()
		{
			foreach (Object obj in pendingDestroy.ToArray())
			{
				DestroyNow(obj);
			}
			pendingDestroy.Clear();
		}

		static bool Runs(Component c)
		{
			return !c.destroyed && c.owner.activeInHierarchy && !c.owner.isAsset;
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour mb)
					{
						list.Add(mb);
					}
				}
			}
			return list;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void TryAwake(Component c)
		{
			if (building == 0 && c is MonoBehaviour mb && !mb.awoken && Runs(mb))
			{
				mb.awoken = true;
				Invoke(mb, "Awake", false);
			}
		}

		internal static void AwakeTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				TryAwake(c);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				AwakeTree(child.gameObject);
			}
		}

		internal static void StopTree(GameObject go)
		{
			StopWhere(co => IsWithin(co.owner.owner, go));
		}

		static void StopWhere(Predicate<Coroutine> match)
		{
			foreach (Coroutine co in routines)
			{
				co.stopped |= match(co);
			}
			routines.RemoveAll(co => co.stopped);
		}

		internal static bool IsWithin(GameObject go, GameObject root)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				if (t.gameObject == root)
				{
					return true;
				}
			}
			return false;
		}

		internal static object Invoke(MonoBehaviour mb, string name, bool required, params object[] args)
		{
			MethodInfo method = Find(mb.GetType(), name, args.Length);
			if (method == null)
			{
				if (required)
				{
					Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				}
				return null;
			}
			try
			{
				return method.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				// Only the exception's type and message are logged, without the stack trace Unity
				// prints.
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				return null;
			}
		}

		static MethodInfo Find(Type type, string name, int argCount)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argCount)
					{
						found = m;
					}
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		internal static void SendMessage(GameObject go, string name, object arg)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
				{
					Invoke(mb, name, false, arg);
				}
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, string name, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, methodName = name, routine = routine };
			if (routine != null)
			{
				routines.Add(co);
				Advance(co);
			}
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message);
				more = false;
			}
			if (!more || co.stopped)
			{
				co.stopped = true;
				routines.Remove(co);
				return;
			}
			// Any yielded value but WaitForSeconds, a nested IEnumerator or Coroutine included,
			// waits just one frame, unlike Unity, which runs the nested routine to its end first.
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.waitsFrame = wait == null;
			co.wakeFrame = Time.frameCount + 1;
			co.wakeTime = wait != null ? Time.timeDouble + wait.seconds : 0;
		}

		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			StopWhere(co => ReferenceEquals(co.owner, owner) && co.methodName == name);
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj != null && !pendingDestroy.Contains(obj))
			{
				pendingDestroy.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components)
				{
					StopComponent(c);
				}
				if (go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				c.owner.components.Remove(c);
				StopComponent(c);
			}
		}

		static void StopComponent(Component c)
		{
			c.destroyed = true;
			StopWhere(co => ReferenceEquals(co.owner, c));
		}

		/// <summary>Copies a GameObject tree with its components; references into the original point at the copy.</summary>
		internal static Object Clone(Object original, Vector3? position = null)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			building++;
			GameObject copy;
			try
			{
				copy = CopyTree(source, map);
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component from && !(from is Transform))
					{
						CopyFields(from, (Component)pair.Value, map);
					}
				}
			}
			finally
			{
				building--;
			}
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
			}
			AwakeTree(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.angle = source.transform.angle;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					Component made = (Component)Activator.CreateInstance(c.GetType());
					made.owner = copy;
					copy.components.Add(made);
					map[c] = made;
				}
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
			}
			return copy;
		}

		/// <summary>
		/// Unlike Unity's Instantiate, which copies serialized fields, this copies every public
		/// field and every field of types in this stub's assembly, NonSerialized ones included, but
		/// no delegates; arrays and objects outside the copied tree stay shared, and each list
		/// becomes a new list of the same items.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool own = t.Assembly == typeof(EngineHost).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(own || f.IsPublic) || typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					object value = f.GetValue(from);
					Object asObject = value as Object;
					Object mapped;
					if (asObject != null && map.TryGetValue(asObject, out mapped))
					{
						value = mapped;
					}
					else if (value is IList list && !f.FieldType.IsArray)
					{
						IList fresh = (IList)Activator.CreateInstance(f.FieldType);
						foreach (object item in list)
						{
							fresh.Add(item);
						}
						value = fresh;
					}
					f.SetValue(to, value);
				}
			}
			if (from is Behaviour b)
			{
				((Behaviour)to).enabled = b.enabled;
			}
		}
	}
}

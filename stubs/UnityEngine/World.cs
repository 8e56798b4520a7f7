// Stand-in for the game engine (UnityEngine): the one global world behind it. It holds every
// object, runs a frame as the engine orders it (Start, pointer messages, Update, coroutines,
// Invoke, then destruction and scene loading at the end of the frame) and clones object trees.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal class Invocation
	{
		internal MonoBehaviour owner;
		internal MethodInfo method;
		internal double time;
		internal float repeatRate;
	}

	internal static class World
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<(Object target, double time)> destroyQueue = new List<(Object, double)>();
		internal static readonly List<string> exceptions = new List<string>();
		internal static double clock;
		internal static int frame;
		internal static Scene activeScene = new Scene("", -1);
		internal static Scene? sceneToLoad;
		static GameObject pressed;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name, parameters), out var found))
				return found;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			return methods[(type, name, parameters)] = found;
		}

		// An exception in a script is logged and ends only that call, as in the engine.
		internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args = null)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		static void LogException(Exception e)
		{
			exceptions.Add(e.ToString());
			Console.WriteLine(e);
		}

		/// <summary>
		/// Here any message that returns an IEnumerator is run as a coroutine, Awake and Update
		/// included. The engine does this only for some messages, such as Start.
		/// </summary>
		static void Message(MonoBehaviour mb, string name)
		{
			var m = FindMethod(mb.GetType(), name, 0);
			if (m == null)
				return;
			var result = Call(mb, m);
			if (result is IEnumerator routine && !mb.destroyed && mb.owner.activeInHierarchy)
				mb.StartCoroutine(routine);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Message(mb, "Awake");
			}
			if (mb.isEnabled && mb.owner.activeInHierarchy && !mb.destroyed)
				Enable(mb);
		}

		internal static void Enable(MonoBehaviour mb)
		{
			if (mb.live)
				return;
			mb.live = true;
			Message(mb, "OnEnable");
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.live)
				return;
			mb.live = false;
			Message(mb, "OnDisable");
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				if (child.gameObject.active)
					foreach (var o in Tree(child.gameObject))
						yield return o;
		}

		/// <summary>Wakes or puts to sleep the tree under go after its active state in the hierarchy may have changed.</summary>
		internal static void HierarchyChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive)
				return;
			foreach (var o in Tree(go))
			{
				if (o.activeInHierarchy != now)
					continue;
				foreach (var mb in o.components.OfType<MonoBehaviour>().ToArray())
				{
					if (now && o.activeInHierarchy)
						Wake(mb);
					else if (!now)
						Sleep(mb);
				}
			}
		}

		// Deactivating an object stops its coroutines and its pending Invokes.
		static void Sleep(MonoBehaviour mb)
		{
			Disable(mb);
			foreach (var co in coroutines.Where(c => c.owner == (object)mb))
				co.done = true;
			coroutines.RemoveAll(c => c.done);
			invokes.RemoveAll(i => i.owner == (object)mb);
		}

		internal static void Resume(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (!more)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			co.resumeFrame = frame + 1;
			// Any yielded value other than WaitForSeconds, including a nested IEnumerator or
			// Coroutine, waits just one frame here. The engine waits for a yielded coroutine to
			// finish.
			co.resumeAt = co.routine.Current is WaitForSeconds w ? clock + w.seconds : 0;
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeatRate)
		{
			var m = FindMethod(mb.GetType(), name, 0);
			if (m == null)
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
			else
				invokes.Add(new Invocation { owner = mb, method = m, time = clock + time, repeatRate = repeatRate });
		}

		static MonoBehaviour[] Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

		static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.isEnabled && mb.owner.activeInHierarchy;

		internal static void Frame(float frameTime)
		{
			Time.deltaTime = frameTime * Time.timeScale;
			clock += Time.deltaTime;
			frame++;
			foreach (var mb in Behaviours())
				if (!mb.started && mb.awoken && Runs(mb))
				{
					mb.started = true;
					Message(mb, "Start");
				}
			PointerMessages();
			foreach (var mb in Behaviours())
				if (mb.started && Runs(mb))
					Message(mb, "Update");
			foreach (var co in coroutines.ToArray())
				if (!co.done && co.resumeFrame <= frame && co.resumeAt <= clock)
					Resume(co);
			foreach (var inv in invokes.OrderBy(i => i.time).ToArray())
			{
				if (inv.time > clock || !invokes.Contains(inv))
					continue;
				if (inv.repeatRate < 0f)
					invokes.Remove(inv);
				else
					inv.time += inv.repeatRate;
				Call(inv.owner, inv.method);
			}
			EndOfFrame();
			Input.EndFrame();
		}

		// The engine sends OnMouseDown to the object whose collider is under a press, and OnMouseUp to it on release.
		static void PointerMessages()
		{
			if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit, float.PositiveInfinity))
			{
				pressed = hit.collider.gameObject;
				SendToPressed("OnMouseDown");
			}
			if (Input.GetMouseButtonUp(0) && pressed != null)
			{
				SendToPressed("OnMouseUp");
				pressed = null;
			}
		}

		static void SendToPressed(string message)
		{
			foreach (var mb in pressed.components.OfType<MonoBehaviour>().ToArray())
				if (Runs(mb))
					Message(mb, message);
		}

		static void EndOfFrame()
		{
			foreach (var item in destroyQueue.ToArray())
				if (item.time <= clock)
				{
					destroyQueue.Remove(item);
					DestroyNow(item.target);
				}
			if (sceneToLoad is Scene next)
			{
				sceneToLoad = null;
				foreach (var go in objects.Where(o => o.transform.parentTransform is null && !o.kept).ToArray())
					DestroyNow(go);
				activeScene = next;
				SceneManager.RaiseLoaded(next);
			}
		}

		/// <summary>
		/// No OnDestroy message is sent here, unlike the engine, which sends OnDestroy to destroyed
		/// scripts.
		/// </summary>
		internal static void DestroyNow(Object target)
		{
			if (target.destroyed)
				return;
			if (target is Component c)
			{
				if (c is MonoBehaviour mb)
					Sleep(mb);
				c.destroyed = true;
				c.owner.components.Remove(c);
				return;
			}
			var go = (GameObject)target;
			if (go.activeInHierarchy)
				go.SetActive(false);
			foreach (Transform child in go.transform)
				DestroyNow(child.gameObject);
			foreach (var comp in go.components)
			{
				if (comp is MonoBehaviour mb)
					Sleep(mb);
				comp.destroyed = true;
			}
			go.transform.parent?.children.Remove(go.transform);
			go.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>Clones the whole tree under source; fields that point inside it point at the clones.</summary>
		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var root = CloneObject(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				CopyFields(pair.Key, pair.Value, map);
			root.transform.position = position;
			root.transform.rotation = rotation;
			root.SetActive(source.active);
			return root;
		}

		static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { active = !(parent is null) && source.active, tag = source.tag };
			map[source] = copy;
			map[source.transform] = copy.transform;
			var t = copy.transform;
			t.localPos = source.transform.localPos;
			t.localRot = source.transform.localRot;
			t.localScl = source.transform.localScl;
			((RectTransform)t).sizeDelta = ((RectTransform)source.transform).sizeDelta;
			if (!(parent is null))
			{
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			foreach (var c in source.components.Skip(1))
				map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform)
				CloneObject(child.gameObject, t, map);
			return copy;
		}

		/// <summary>
		/// Only public instance fields are copied here, whatever their type. The engine's
		/// Instantiate copies serialized fields, which also include private fields marked
		/// SerializeField and leave out types it cannot serialize.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b)
				((Behaviour)to).isEnabled = b.isEnabled;
			for (var type = from.GetType(); type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out var copy) ? copy : o;
			if (value is Array a && !(a is Array[]))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		internal static void Reset()
		{
			foreach (var go in objects.ToArray())
				if (!go.destroyed)
					DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			exceptions.Clear();
			clock = 0;
			frame = 0;
			activeScene = new Scene("", -1);
			sceneToLoad = null;
			pressed = null;
		}
	}
}

// Stand-in for the game engine (UnityEngine): its object model. Objects, game objects, components
// and behaviours, with the life cycle (Awake, OnEnable, Start, Update, OnDisable), coroutines and
// Invoke as the scripts rely on them. Plain: the host drives the frames (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }

		// A destroyed object compares equal to null and is false as a bool, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => o != null;

		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

		public override int GetHashCode() => base.GetHashCode();

		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only game objects can be copied here: a component passed in fails this cast, where
			// Unity clones the component's game object and returns the copied component.
			var source = (GameObject)(Object)original;
			return (T)(Object)World.Clone(source, source.transform.position, source.transform.rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)(Object)World.Clone((GameObject)(Object)original, position, rotation);
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj != null)
				World.destroyQueue.Add((obj, World.clock + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			// Marks the root of the target's hierarchy as kept, where Unity keeps only a root
			// object and logs a warning when given a child.
			go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		string objectTag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, where Unity gives a new game object a plain
			// Transform.
			components.Add(new RectTransform { owner = this });
			World.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public string tag { get => objectTag; set => objectTag = value; }
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool before = activeInHierarchy;
			active = value;
			World.HierarchyChanged(this, before);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (activeInHierarchy && c is MonoBehaviour mb)
				World.Wake(mb);
			return c;
		}

		/// <summary>Calls the named method on every behaviour of this object that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
			{
				var m = World.FindMethod(mb.GetType(), methodName, value == null ? 0 : 1);
				// A message that no behaviour handles is dropped silently here, where Unity by
				// default logs an error when it has no receiver.
				if (m != null)
					World.Call(mb, m, value == null ? null : new[] { value });
			}
		}

		public static GameObject Find(string name) => World.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public string tag { get => owner.tag; set => owner.tag = value; }

		public T GetComponent<T>() => owner.GetComponent<T>();

		public void SendMessage(string methodName, object value = null) => owner.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour mb && owner.activeInHierarchy)
				{
					if (value)
						World.Enable(mb);
					else
						World.Disable(mb);
				}
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, routine = routine };
			World.coroutines.Add(co);
			World.Resume(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			var m = World.FindMethod(GetType(), methodName, 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void Invoke(string methodName, float time) => World.AddInvoke(this, methodName, time, -1f);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => World.AddInvoke(this, methodName, time, repeatRate);

		public void CancelInvoke(string methodName) => World.invokes.RemoveAll(i => i.owner == (object)this && i.method.Name == methodName);
	}
}

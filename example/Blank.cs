using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a scene's objects from blank placeholders, as the engine would load them from the scene
/// file: UI objects with an image, blank sprites and sounds, and a script's fields wired to them.
/// </summary>
public static class Blank
{
	public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		var go = new GameObject(name);
		go.AddComponent<Image>();
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static GameObject[] Objs(string name, int count, Transform parent = null)
	{
		var objs = new GameObject[count];
		for (int i = 0; i < count; i++)
			objs[i] = Obj(name + i, parent, i);
		return objs;
	}

	public static GameObject[] Hidden(params GameObject[] objs)
	{
		foreach (var go in objs)
			go.SetActive(false);
		return objs;
	}

	/// <summary>Gives go count blank children.</summary>
	public static GameObject Kids(GameObject go, int count)
	{
		Objs(go.name + "-", count, go.transform);
		return go;
	}

	public static BoxCollider Box(GameObject go, float width = 1f, float height = 1f)
	{
		var box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1f);
		return box;
	}

	public static Sprite Sprite(string name, float width = 64f, float height = 32f) => new Sprite { name = name, rect = new Rect(0f, 0f, width, height) };

	/// <summary>An inactive root, so that the scene's objects wake together when it is switched on.</summary>
	public static GameObject Root(string name)
	{
		var root = new GameObject(name);
		root.SetActive(false);
		return root;
	}

	/// <summary>The main camera, with a sound source for the scene's script.</summary>
	public static GameObject MainCamera(Transform parent)
	{
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.parent = parent;
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		return cam;
	}

	/// <summary>The main camera with the scene's script on it.</summary>
	public static T MainCamera<T>(Transform parent) where T : MonoBehaviour => MainCamera(parent).AddComponent<T>();

	/// <summary>Wires every public field of script that the scene has left empty to blank placeholders under parent.</summary>
	public static T Fill<T>(T script, Transform parent, int count) where T : MonoBehaviour
	{
		foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			var value = field.GetValue(script);
			if (value is Array a ? a.Length > 0 : value is UnityEngine.Object o ? o != null : value != null || field.FieldType.IsValueType)
				continue;
			var type = field.FieldType;
			if (type.IsArray)
			{
				var array = Array.CreateInstance(type.GetElementType(), count);
				for (int i = 0; i < count; i++)
					array.SetValue(Make(type.GetElementType(), field.Name + i, parent), i);
				field.SetValue(script, array);
			}
			else
				field.SetValue(script, Make(type, field.Name, parent));
		}
		return script;
	}

	static object Make(Type type, string name, Transform parent)
	{
		if (type == typeof(Sprite))
			return Sprite(name);
		if (type == typeof(AudioClip))
			return new AudioClip { name = name };
		if (type == typeof(GameObject))
			return Obj(name, parent);
		if (type == typeof(Transform))
			return Obj(name, parent).transform;
		if (type == typeof(Image))
			return Obj(name, parent).GetComponent<Image>();
		if (type == typeof(Text))
			return Obj(name, parent).AddComponent<Text>();
		return type.IsValueType ? Activator.CreateInstance(type) : null;
	}
}

using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty world, reads what the scripts log, and fails if a script threw.</summary>
public abstract class SceneTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter();

	protected SceneTest()
	{
		Host.Reset();
		Console.SetOut(log);
		LevelSelection.level = LevelSelection.currentlevel = 1;
		LevelSelection.soundon = true;
		Level7.ribbonnum = 0;
		GirlGameConfigs.no4Popups = false;
	}

	/// <summary>The scene's canvas: the parent of its blank objects, at the given scale.</summary>
	protected static Transform canvas;

	/// <summary>A scene of blank objects: the main camera holds the script, its pause page is a real one.</summary>
	protected static T Level<T>(int count = 4, float scale = 1f) where T : MonoBehaviour
	{
		var root = Blank.Root(typeof(T).Name);
		var script = Blank.MainCamera<T>(root.transform);
		canvas = Blank.Obj("canvas", root.transform).transform;
		canvas.localScale = Vector3.one * scale;
		var pausepage = Blank.Obj("pausepage", canvas);
		pausepage.AddComponent<AudioSource>();
		pausepage.AddComponent<PausePage>().pauseobjs = Blank.Objs("pauseobj", 5, pausepage.transform);
		typeof(T).GetField("pausepage")?.SetValue(script, pausepage);
		return Blank.Fill(script, canvas, count);
	}

	/// <summary>A panel of the scene with its own script and sound, filled like the scene.</summary>
	protected static T Panel<T>(string name, int count) where T : MonoBehaviour
	{
		var panel = Blank.Obj(name, canvas);
		panel.AddComponent<AudioSource>();
		return Blank.Fill(panel.AddComponent<T>(), panel.transform, count);
	}

	/// <summary>Items with a collider and their lock badge as child 0, laid out in a row on strip.</summary>
	protected static GameObject[] Row(GameObject[] items, GameObject strip, float spacing)
	{
		for (int i = 0; i < items.Length; i++)
		{
			Blank.Box(Blank.Kids(items[i], 1), spacing * 0.8f, spacing * 0.8f);
			items[i].transform.parent = strip.transform;
			items[i].transform.localPosition = new Vector3((i - items.Length / 2) * spacing, 0f, 0f);
		}
		return items;
	}

	/// <summary>Whether an item's lock badge, its child 0, shows.</summary>
	protected static bool Locked(GameObject item) => item.transform.GetChild(0).gameObject.activeSelf;

	protected static void Drag(GameObject from, GameObject to)
	{
		Host.Press(At(from));
		Host.Move(At(to));
		Host.Release();
	}

	protected static void SwitchOn(MonoBehaviour script) => script.transform.root.gameObject.SetActive(true);

	/// <summary>Selects a button and calls its handler, as a click does.</summary>
	protected static void Tap(Action handler)
	{
		EventSystem.current.SetSelectedGameObject(Blank.Obj("button"));
		handler();
	}

	/// <summary>Taps a level's Done button; the level-complete screen loads half a second later.</summary>
	protected static void Done(Action<string> levelActions)
	{
		Tap(() => levelActions("Done"));
		Host.Run(0.5f);
		Assert.Equal("LevelComplete", SceneManager.GetActiveScene().name);
	}

	protected static Vector3 At(GameObject go) => Host.ScreenPoint(go.transform.position);

	/// <summary>Asserts that a placed piece shows on its spot.</summary>
	protected static void OnSpot(GameObject spot, GameObject piece)
	{
		Assert.Equal(spot.transform.position.x, piece.transform.position.x, 3);
		Assert.Equal(spot.transform.position.y, piece.transform.position.y, 3);
	}

	/// <summary>Runs frames until condition holds, failing after seconds.</summary>
	protected static void Until(Func<bool> condition, float seconds = 10f)
	{
		for (float t = 0f; !condition(); t += Host.FrameTime)
		{
			Assert.True(t < seconds, "timed out");
			Host.Step();
		}
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.True(Host.exceptions.Count == 0, string.Join("\n", Host.exceptions));
		Host.Reset();
	}
}

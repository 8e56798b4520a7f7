using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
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

	/// <summary>A scene of blank objects: the main camera holds the script, its pause page is a real one.</summary>
	protected static T Level<T>(int count = 4) where T : MonoBehaviour
	{
		var root = Blank.Root(typeof(T).Name);
		var script = Blank.MainCamera<T>(root.transform);
		var pausepage = Blank.Obj("pausepage", root.transform);
		pausepage.AddComponent<AudioSource>();
		pausepage.AddComponent<PausePage>().pauseobjs = Blank.Objs("pauseobj", 5, pausepage.transform);
		typeof(T).GetField("pausepage")?.SetValue(script, pausepage);
		return Blank.Fill(script, root.transform, count);
	}

	protected static void SwitchOn(MonoBehaviour script) => script.transform.root.gameObject.SetActive(true);

	/// <summary>Selects a button and calls its handler, as a click does.</summary>
	protected static void Tap(Action handler)
	{
		EventSystem.current.SetSelectedGameObject(Blank.Obj("button"));
		handler();
	}

	protected static Vector3 At(GameObject go) => Host.ScreenPoint(go.transform.position);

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
		Assert.Empty(Host.exceptions);
		Host.Reset();
	}
}

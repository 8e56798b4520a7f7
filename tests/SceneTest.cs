using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty world and fails if a script threw on the way.</summary>
public abstract class SceneTest : IDisposable
{
	protected SceneTest()
	{
		Host.Reset();
		LevelSelection.level = LevelSelection.currentlevel = 1;
		LevelSelection.soundon = true;
		Level7.ribbonnum = 0;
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
		Assert.Empty(Host.exceptions);
		Host.Reset();
	}
}

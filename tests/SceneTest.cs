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

	public void Dispose()
	{
		Assert.Empty(Host.exceptions);
		Host.Reset();
	}
}

/*
 * Loads Level1 over the persistent scene and drives its pause page through Continue, Replay and
 * Home. Each action takes effect half a second after its tap.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PausePageTests : SceneTest
{
	[Fact]
	public void ShowsContinuesReplaysAndGoesHome()
	{
		Scenes.Persistent();
		SceneManager.LoadScene("Level1");
		Host.Step();
		var level = Level<Level1>();
		SwitchOn(level);
		var page = level.pausepage.GetComponent<PausePage>();
		Assert.False(level.pausepage.activeSelf);
		Tap(() => level.LevelActions("Pause"));
		Host.Run(0.5f);
		Assert.True(level.pausepage.activeSelf);
		Host.Run(2f);
		Assert.All(page.pauseobjs, o => Assert.True(o.activeSelf));
		Tap(() => page.PauseActions("Continue"));
		Host.Run(0.5f);
		Assert.False(level.pausepage.activeSelf);

		Tap(() => level.LevelActions("Pause"));
		Host.Run(0.5f);
		int loads = 0;
		// The counter is hooked to sceneLoaded only at this point, so Replay must load exactly one
		// scene. The old Level1 compares false because Unity treats destroyed objects as false.
		SceneManager.sceneLoaded += (scene, mode) => loads++;
		Tap(() => page.PauseActions("Replay"));
		Host.Run(0.5f);
		Assert.Equal(1, loads);
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
		Assert.False(level);

		// The reloaded scene has a new Level1, which must be switched on before it can be paused
		// again.
		level = Level<Level1>();
		SwitchOn(level);
		Tap(() => level.LevelActions("Pause"));
		Host.Run(0.5f);
		Tap(() => level.pausepage.GetComponent<PausePage>().PauseActions("Home"));
		Host.Run(0.5f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}
}

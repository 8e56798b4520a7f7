/*
 * Checks that an object carrying DontDestroyOnLoad survives a scene load, while an ordinary root
 * object is destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DontDestroyOnLoadTests : SceneTest
{
	[Fact]
	public void KeepsItsObjectThroughASceneLoad()
	{
		var kept = Blank.Obj("kept");
		kept.AddComponent<DontDestroyOnLoad>();
		var other = Blank.Obj("other");
		SceneManager.LoadScene("Menu");
		// The load happens at the end of this frame.
		Host.Step();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.True(kept && kept.GetComponent<DontDestroyOnLoad>());
		Assert.False(other);
	}
}

/*
 * Runs the Menu scene over the persistent scene and follows it through its intro, the eye blinks,
 * a cloud's drift and the Play button. The intro is checked at 5.5 seconds. The blink order is
 * checked through which eye sprites get set first. Play is checked for hiding all objects at once
 * and loading LevelSelection after a short delay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void OpensBlinksDriftsZoomsAndPlays()
	{
		Scenes.Persistent();
		var menu = Scenes.Menu();
		// After 5.5 seconds every title, love and remaining object is on, and the camera size is
		// 5.
		Host.Run(5.5f);
		Assert.All(menu.titles.Concat(menu.loves).Concat(menu.remaining), o => Assert.True(o.activeSelf));
		Assert.Equal(5f, menu.cam.orthographicSize);

		// glefteye and grighteye show frame 0 of their blink arrays while blefteye is still null,
		// so the g eyes blink first.
		Until(() => menu.glefteye.sprite != null);
		Assert.Same(menu.geyeblink[0], menu.glefteye.sprite);
		Assert.Same(menu.greyeblink[0], menu.grighteye.sprite);
		Assert.Null(menu.blefteye.sprite);
		Until(() => menu.blefteye.sprite != null);
		Assert.Same(menu.beyeblink[0], menu.blefteye.sprite);
		Assert.Same(menu.breyeblink[0], menu.brighteye.sprite);

		var cloud = menu.clouds[2].transform;
		// Cloud 2 drifts right past x 3.9. The first time its x is seen below 0 it is exactly -4,
		// and the camera size is unchanged.
		Until(() => cloud.position.x > 3.9f);
		Until(() => cloud.position.x < 0f);
		Assert.Equal(-4f, cloud.position.x);
		Assert.Equal(5f, menu.cam.orthographicSize);

		EventSystem.current.SetSelectedGameObject(menu.allobjs[0]);
		// PlayButton hides every allobjs entry at once. LevelSelection becomes active between 0.4
		// and 0.6 seconds later.
		menu.PlayButton();
		Assert.All(menu.allobjs, o => Assert.False(o.activeSelf));
		Host.Run(0.4f);
		Assert.Equal("", SceneManager.GetActiveScene().name);
		Host.Run(0.2f);
		Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
	}
}

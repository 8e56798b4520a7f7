/*
 * Drives the level-complete screen. Screen builds a LevelComplete with two banner sprites and
 * hidden star, remaining and banner objects, switches it on and steps once, so every test starts
 * from the same state. The theory checks how the LevelsUnlocked preference changes when the screen
 * opens. The fact checks the timed reveal and the scene that each button loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelCompleteTests : SceneTest
{
	/// <summary>
	/// The persistent scene is set up before each test.
	/// </summary>
	public LevelCompleteTests() => Scenes.Persistent();

	LevelComplete Screen()
	{
		var screen = Level<LevelComplete>(5);
		screen.completetext = new[] { Blank.Sprite("great", 300f, 80f), Blank.Sprite("super", 200f, 50f) };
		Blank.Hidden(screen.starobjs);
		Blank.Hidden(screen.remainingobjs);
		Blank.Hidden(screen.completeimg);
		SwitchOn(screen);
		Host.Step();
		return screen;
	}

	/// <summary>
	/// With (3, 3, 4), finishing level 3 while 3 levels are unlocked raises the count to 4. With
	/// (9, 9, 9), the count stays at 9. With (2, 5, 5), a count already above the finished level is
	/// left alone.
	/// </summary>
	[Theory]
	[InlineData(3, 3, 4)]
	[InlineData(9, 9, 9)]
	[InlineData(2, 5, 5)]
	public void FinishingTheHighestOpenLevelOpensTheNext(int level, int unlocked, int after)
	{
		PlayerPrefs.SetInt("LevelsUnlocked", unlocked);
		LevelSelection.level = level;
		Screen();
		Assert.Equal(after, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void ShowsStarsAndBannerAndItsButtonsLoadTheirScenes()
	{
		LevelSelection.level = 4;
		var screen = Screen();
		var banner = screen.completeimg.GetComponent<Image>().sprite;
		Assert.Contains(banner, screen.completetext);
		// The banner image is sized to the rect of whichever completetext sprite it shows.
		Assert.Equal(banner.rect.width, screen.completeimg.GetComponent<RectTransform>().sizeDelta.x);
		Assert.Equal(banner.rect.height, screen.completeimg.GetComponent<RectTransform>().sizeDelta.y);
		// At 1.25 seconds only the first star is on, so the stars appear one after another. By
		// 5.25 seconds all stars, the remaining objects and the banner are on, and the ad page
		// type is lc.
		Host.Run(1.25f);
		Assert.True(screen.starobjs[0].activeSelf);
		Assert.False(screen.starobjs[1].activeSelf);
		Host.Run(4f);
		Assert.All(screen.starobjs, o => Assert.True(o.activeSelf));
		Assert.All(screen.remainingobjs, o => Assert.True(o.activeSelf));
		Assert.True(screen.completeimg.activeSelf);
		Assert.Equal(AdsPageType.lc, GirlGameConfigs.currentPageType);

		// Each button gets a fresh screen because the previous tap left for another scene.
		// Replay's target Level4 matches the LevelSelection.level of 4 set above.
		foreach (var (button, scene) in new[] { ("Home", "Menu"), ("Play", "LevelSelection"), ("Replay", "Level4") })
		{
			var next = Screen();
			Tap(() => next.LevelCompleteActions(button));
			Host.Run(0.5f);
			Assert.Equal(scene, SceneManager.GetActiveScene().name);
		}
	}
}

/*
 * Exercises the level map. Map loads the persistent scene and the LevelSelection scene, then steps
 * once. Tests set PlayerPrefs and the static LevelSelection.level and currentlevel before calling
 * Map, so the map starts with them already in place. The tests cover which tiles are open, the
 * delayed load of a chosen level, dragging and coasting of the map, page switching with the sound
 * setting, store purchases through GoogleIAB, and the more-games link.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : SceneTest
{
	static LevelSelection Map()
	{
		Scenes.Persistent();
		var map = Scenes.LevelSelection();
		Host.Step();
		return map;
	}

	[Fact]
	public void FreshInstallOpensOnlyLevelOne()
	{
		var map = Map();
		Assert.True(map.levels[0].activeSelf);
		Assert.All(map.levels.Skip(1), tile => Assert.False(tile.activeSelf));
		// Level 2 is closed on a fresh install, so choosing it loads nothing even after a second.
		map.ShowLevelImage(2);
		Host.Run(1f);
		Assert.Equal("", SceneManager.GetActiveScene().name);
		// Level 1 loads after a delay: no scene is active at 0.4 seconds, and Level1 is active by
		// 0.5 seconds.
		map.ShowLevelImage(1);
		Host.Run(0.4f);
		Assert.Equal("", SceneManager.GetActiveScene().name);
		Host.Run(0.1f);
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Both cases use ttlevels 1 and 3 unlocked. With 2 as the last level played, the love marker
	/// shows over tile 2 and tile 3 opens only later. With 1 as the last level played, tile 3 is
	/// open at once.
	/// </summary>
	[Theory]
	[InlineData(2, true)]
	[InlineData(1, false)]
	public void SavedProgressShowsCompletedTilesAndOpensTheNewest(int lastPlayed, bool marker)
	{
		PlayerPrefs.SetInt("ttlevels", 1);
		PlayerPrefs.SetInt("LevelsUnlocked", 3);
		LevelSelection.level = LevelSelection.currentlevel = lastPlayed;
		var map = Map();
		// The first two tiles show as completed: the tile image is off, child 0 is on and child 1
		// is off.
		foreach (var tile in map.levels.Take(2))
		{
			Assert.False(tile.GetComponent<Image>().enabled);
			Assert.True(tile.transform.GetChild(0).gameObject.activeSelf);
			Assert.False(tile.transform.GetChild(1).gameObject.activeSelf);
		}
		Assert.Equal(marker, map.love.activeSelf);
		Assert.Equal(!marker, map.levels[2].activeSelf);
		if (marker)
			Assert.Equal(map.levels[1].transform.position.x, map.love.transform.position.x);
		// After a second the marker is gone and tile 3 is open, while every tile after it stays
		// closed.
		Host.Run(1f);
		Assert.False(map.love.activeSelf);
		Assert.True(map.levels[2].activeSelf);
		Assert.All(map.levels.Skip(3), tile => Assert.False(tile.activeSelf));
		// Choosing a level sets both statics at once, and its scene is active half a second later.
		map.ShowLevelImage(3);
		Assert.Equal(3, LevelSelection.level);
		Assert.Equal(3, LevelSelection.currentlevel);
		Host.Run(0.5f);
		Assert.Equal("Level3", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void DragScrollsTheMapWithinItsBoundsAndCoasts()
	{
		// A 100-pixel downward drag moves vh to y -1 only. After release, vh keeps moving for 60
		// steps and ends between -20 and -15.
		var vh = Map().vh.transform;
		Host.Press(new Vector3(500f, 300f));
		Host.Move(new Vector3(500f, 200f));
		Assert.Equal(-1f, vh.localPosition.y, 3);
		Host.Release();
		Host.Step(60);
		Assert.InRange(vh.localPosition.y, -20f, -15f);
		// From y -299, a 200-pixel downward drag stops at -300 and goes no further.
		vh.localPosition = new Vector3(0f, -299f, 0f);
		Host.Press(new Vector3(500f, 300f));
		Host.Move(new Vector3(500f, 100f));
		Assert.Equal(-300f, vh.localPosition.y);
		Host.Release();
		// From (3, -1), an upward drag clamps y at 0 and also brings x to 0.
		vh.localPosition = new Vector3(3f, -1f, 0f);
		Host.Press(new Vector3(500f, 100f));
		Host.Move(new Vector3(500f, 300f));
		Assert.Equal(0f, vh.localPosition.x);
		Assert.Equal(0f, vh.localPosition.y);
	}

	[Fact]
	public void PagesSwitchAndTheSoundSettingHolds()
	{
		var map = Map();
		// Settings shows settingsobj and hides the other two pages within half a second. Its
		// settingobjs are all on after 2.5 seconds more.
		Tap(() => map.LevelSelectionActions("Settings"));
		Host.Run(0.5f);
		Assert.True(map.settingsobj.activeSelf);
		Assert.False(map.levelselectionobj.activeSelf || map.storeobj.activeSelf);
		Host.Run(2.5f);
		Assert.All(map.settingobjs, o => Assert.True(o.activeSelf));
		// Sound takes effect at once: the volume drops to 0 and the button shows soff.
		Tap(() => map.LevelSelectionActions("Sound"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Same(map.soff, map.soundobj.GetComponent<Image>().sprite);
		Tap(() => map.LevelSelectionActions("Store"));
		Host.Run(3f);
		Assert.True(map.storeobj.activeSelf);
		Assert.False(map.settingsobj.activeSelf || map.levelselectionobj.activeSelf);
		Assert.All(map.storeobjs, o => Assert.True(o.activeSelf));
		// Each page action turns its own page on and turns the other two off.
		Tap(() => map.LevelSelectionActions("LevelSelection"));
		Host.Run(0.5f);
		Assert.True(map.levelselectionobj.activeSelf);
		Assert.False(map.settingsobj.activeSelf || map.storeobj.activeSelf);
		Tap(() => map.LevelSelectionActions("Home"));
		Host.Run(0.5f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);

		// A new LevelSelection created after going home still starts muted with soff, so the sound
		// choice outlives the scene. Tapping Sound again restores volume 1 and shows son.
		var again = Scenes.LevelSelection();
		Host.Step();
		Assert.Equal(0f, AudioListener.volume);
		Assert.Same(again.soff, again.soundobj.GetComponent<Image>().sprite);
		Tap(() => again.LevelSelectionActions("Sound"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Same(again.son, again.soundobj.GetComponent<Image>().sprite);
	}

	[Fact]
	public void StorePurchasesAreAnsweredUnpaidUnlessPaid()
	{
		var map = Map();
		// GoogleIAB answers unpaid until answerPaidInTest is set. Neither purchase changes any
		// preference, and the log records that remove_ads was not paid.
		Tap(() => map.LevelSelectionActions("Buy1"));
		Tap(() => map.LevelSelectionActions("Buy2"));
		Assert.Contains("Purchase of remove_ads not paid", log.ToString());
		Assert.Equal("", PlayerPrefs.GetString(GirlGameConfigs.NoAdsDone));
		Assert.False(GirlGameConfigs.no4Popups);
		Assert.Equal(0, PlayerPrefs.GetInt("Pizza3"));

		// A paid Buy1 stores "true" under NoAdsDone and sets no4Popups, but leaves Pizza3 at 0. A
		// paid Buy2 sets Pizza and IceCream 0 to 3 to 1.
		GoogleIAB.answerPaidInTest = true;
		Tap(() => map.LevelSelectionActions("Buy1"));
		Assert.Equal("true", PlayerPrefs.GetString(GirlGameConfigs.NoAdsDone));
		Assert.True(GirlGameConfigs.no4Popups);
		Assert.Equal(0, PlayerPrefs.GetInt("Pizza3"));
		Tap(() => map.LevelSelectionActions("Buy2"));
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(1, PlayerPrefs.GetInt("Pizza" + i));
			Assert.Equal(1, PlayerPrefs.GetInt("IceCream" + i));
			// For each i and j, the GirlLock and BoyLock values add up to 2.
			for (int j = 0; j < 4; j++)
				Assert.Equal(2, PlayerPrefs.GetInt("GirlLock" + i + j) + PlayerPrefs.GetInt("BoyLock" + i + j));
		}
	}

	[Fact]
	public void MoreGamesOpensTheCrossPromotion()
	{
		var map = Map();
		// Moregames writes "More games" to the captured log.
		Tap(() => map.LevelSelectionActions("Moregames"));
		Assert.Contains("More games", log.ToString());
	}
}

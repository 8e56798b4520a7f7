/*
 * Calls the video and promo-code callbacks of the CallBAcksVideoInapps object directly and checks
 * what each result writes to PlayerPrefs, the log and the scene. The tests also check that an
 * unlock reward does nothing once Level 1 has been unloaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CallbackTests : SceneTest
{
	readonly CallBAcksVideoInapps callbacks = Scenes.Persistent().GetComponent<CallBAcksVideoInapps>();

	/// <summary>
	/// The reward type is set before the callback because the outcome depends on it, as the unlock
	/// and coin cases below show.
	/// </summary>
	void Watched(GTARewardType reward, bool fully)
	{
		GirlGameConfigs.currentRewardDetrails = reward;
		callbacks.VideoWatchedCallBacks(fully);
	}

	[Fact]
	public void VideoResultsRewardCoinsOrUnlockOnlyWhatIsLive()
	{
		var level = DressUpTests.Girl();
		level.SideObjActions(1);
		level.GirlMakeupActions(1);
		// DressUpTests shows that tapping item 1 already sets GirlLock01 to 1. The key is reset to
		// 0 here so only the video result decides it.
		PlayerPrefs.SetInt("GirlLock01", 0);
		Watched(GTARewardType.unlockmissions, false);
		Assert.Contains("Not rewarded..!", log.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("GirlLock01"));
		Watched(GTARewardType.unlockmissions, true);
		Assert.Equal(1, PlayerPrefs.GetInt("GirlLock01"));

		GirlGameConfigs.mee.videoRewardCoinsToAdd = 10;
		var pop = Blank.Obj("pop");
		pop.AddComponent<WatchVideoPop>();
		pop.SetActive(false);
		// A single coin reward opens the WatchVideoPop offer and the doubled reward closes it. The
		// 20 in the log is twice the 10 configured above.
		Watched(GTARewardType.videoRewardCoins, true);
		Assert.Contains("Coins added... 10", log.ToString());
		Assert.True(pop.activeSelf);
		Watched(GTARewardType.videoRewardCoinsDouble, true);
		Assert.Contains("Coins added... 20", log.ToString());
		Assert.False(pop.activeSelf);

		// The scene loads at the end of the stepped frame and ends Level 1. With no live level, a
		// full video leaves GirlLock01 at 0.
		SceneManager.LoadScene("Menu");
		Host.Step();
		PlayerPrefs.SetInt("GirlLock01", 0);
		Watched(GTARewardType.unlockmissions, true);
		Assert.Equal(0, PlayerPrefs.GetInt("GirlLock01"));
	}

	[Fact]
	public void PromoCodeWorksOnceAndTheMasterCodeOpensEveryLevel()
	{
		callbacks.onPromoCodeCallBack("yes");
		callbacks.onPromoCodeCallBack("yes");
		callbacks.onPromoCodeCallBack("no");
		var text = log.ToString();
		// IndexOf finds the first occurrence of each message, so these comparisons check the call
		// order: activated, then already used, then invalid.
		int activated = text.IndexOf("Successfully Promo Code activated..!"), used = text.IndexOf("Promo Code already used..!");
		Assert.True(activated >= 0 && used > activated && text.IndexOf("Promo Code Invalid..!") > used);

		callbacks.onPromoCodeCallBack("bribevia393");
		Assert.Contains("All Level Unlocked", log.ToString());
		var map = Scenes.LevelSelection();
		// One frame lets the level-selection objects run Start before every tile is checked.
		Host.Step();
		Assert.All(map.levels, tile => Assert.True(tile.activeSelf));
	}
}

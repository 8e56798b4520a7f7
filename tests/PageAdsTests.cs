/*
 * Checks that each screen logs a page ad request until ads are removed. Shows looks for the page's
 * start line followed by its end line when an ad is expected, and for no showRotationAds text at
 * all otherwise. It then clears the log so the next check sees only new output.
 */
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PageAdsTests : SceneTest
{
	void Shows(string page, bool ad)
	{
		string text = log.ToString();
		int start = text.IndexOf("showRotationAds_Start=" + page), end = text.IndexOf("showRotationAds_End = " + page);
		Assert.Equal(ad, start >= 0 && end > start);
		Assert.Equal(ad, text.Contains("showRotationAds"));
		log.GetStringBuilder().Clear();
	}

	[Fact]
	public void EachScreenAsksForAPageAdUntilAdsAreRemoved()
	{
		var configs = Scenes.Persistent();
		SceneManager.sceneLoaded += Scenes.Loaded;
		SceneManager.LoadScene("Menu");
		Host.Step(2);
		// Menu, LevelSelection and a level each log their own page name: menu, BlankPage and
		// ingame.
		Shows("menu", true);
		SceneManager.LoadScene("LevelSelection");
		Host.Step(2);
		Shows("BlankPage", true);
		SwitchOn(Level<Level8>());
		Host.Step();
		Shows("ingame", true);

		// A paid Buy1 removes ads, so the next Menu load logs no request.
		GoogleIAB.answerPaidInTest = true;
		Tap(() => GameObject.Find("Main Camera").GetComponent<LevelSelection>().LevelSelectionActions("Buy1"));
		SceneManager.LoadScene("Menu");
		Host.Step(2);
		Shows("menu", false);

		// Ads stay off after both the static flag is cleared and the persistent object is rebuilt.
		GirlGameConfigs.no4Popups = false;
		Object.Destroy(configs);
		Host.Step();
		Scenes.Persistent();
		SceneManager.LoadScene("Menu");
		Host.Step(2);
		Shows("menu", false);
	}
}

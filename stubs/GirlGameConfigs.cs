// Stand-in for the maker's ad and purchase manager (GirlGameConfigs, AdsPageType, GTARewardType,
// WatchVideoPop). It shows no ads and sells nothing: page ads and rewarded videos go through the
// video ad stand-in, purchases through the billing stand-in, and their answers reach the callbacks
// on the same object (CallBAcksVideoInapps) by message, as the platform side sends them.
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;

public enum AdsPageType { menu, ingame, lc, BlankPage }

public enum GTARewardType { videoRewardCoins, videoRewardCoinsDouble, unlockWeapon, unlockmissions, fullhealthresume }

public class GirlGameConfigs : MonoBehaviour
{
	public static GirlGameConfigs mee;
	public static GTARewardType currentRewardDetrails;
	public static AdsPageType currentPageType;
	public static bool no4Popups;
	public static string NoAdsDone = "NoAdsDone";
	public static string discountID;

	public string[] skus;
	public int videoRewardCoinsToAdd;

	void Awake()
	{
		mee = this;
		no4Popups = PlayerPrefs.GetString(NoAdsDone) == "true";
	}

	void OnEnable()
	{
		GoogleIABManager.purchaseSucceededEvent += Purchased;
		GoogleIABManager.purchaseFailedEvent += jarToast;
	}

	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= Purchased;
		GoogleIABManager.purchaseFailedEvent -= jarToast;
	}

	void Purchased(GooglePurchase purchase) => SendMessage("InappSuccessCallBacks", purchase);

	public void showRotationAds(int level, AdsPageType page, bool _)
	{
		currentPageType = page;
		if (no4Popups)
			return;
		SendMessage("showRotationAds_Start");
		Advertisement.Show("video", new ShowOptions { resultCallback = result => SendMessage("showRotationAds_End") });
	}

	/// <summary>Plays a rewarded video for a locked item; its result goes to VideoWatchedCallBacks.</summary>
	public void ShowAd(string placement)
	{
		currentRewardDetrails = GTARewardType.unlockmissions;
		Advertisement.Show(placement, new ShowOptions { resultCallback = result => SendMessage("VideoWatchedCallBacks", result == ShowResult.Finished) });
	}

	public static void jarToast(string text) => Debug.Log(text);
}

public class WatchVideoPop : MonoBehaviour
{
	public static WatchVideoPop Instance;

	void Awake() => Instance = this;

	public void CloseMe() => gameObject.SetActive(false);
}

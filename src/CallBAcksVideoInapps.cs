/*
 * Turns the results of rewarded videos, in-app purchases and promo codes into game state. Each
 * callback reads GirlGameConfigs (the pending reward type, the SKU list and the coin amounts) to
 * choose what to grant, then writes PlayerPrefs keys or calls level and popup singletons. The
 * player sees feedback through GirlGameConfigs.jarToast. The video callback reads
 * currentRewardDetrails, so that value must be set before the ad plays.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CallBAcksVideoInapps : MonoBehaviour
{

    public CallBAcksVideoInapps()
    {
    }
    //---------------------VideoCallBacks----------------

    public void VideoWatchedCallBacks(bool watchedFully = true)
    {
        Debug.LogError("VideoWatchedCallBacks=" + watchedFully);

        // A partial view shows a toast and returns here, so none of the reward branches below run.
        if (!watchedFully)
        {
            GirlGameConfigs.jarToast("Not rewarded..!");
            return;

        }


        // The reward type stored before the ad picks the branch; a type that matches none of them
        // grants nothing.
        if (GirlGameConfigs.currentRewardDetrails == GTARewardType.videoRewardCoins)
        {
            AddCoinsCallBack(GirlGameConfigs.mee.videoRewardCoinsToAdd);

            if (WatchVideoPop.Instance)
            {
                WatchVideoPop.Instance.gameObject.SetActive(true);
            }

        }
        else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.videoRewardCoinsDouble)
        {
            // The amount is doubled, so a configured 50 adds 100. The popup is closed here, while
            // the single reward above shows it again.
            AddCoinsCallBack(GirlGameConfigs.mee.videoRewardCoinsToAdd * 2);
            if (WatchVideoPop.Instance)
            {
                WatchVideoPop.Instance.CloseMe();
            }
        }
        else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.unlockWeapon)
        {

        }
        else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.unlockmissions)
        {
            // Each level singleton that exists at this moment unlocks its element, so more than
            // one can fire.
            if (Level1.instance)
            {
                Level1.instance.UnLockElement();
            }
            if (Level2.instance)
            {
                Level2.instance.UnLockElement();
            }
            if (Level3.instance)
            {
                if (Level3.instance.Pizzapanel.activeInHierarchy)
                {
                    PizzaPanel.instance.UnLockElement();
                }
                if (Level3.instance.Icecreampanel.activeInHierarchy)
                {
                    IceCream.instance.UnLockElement();
                }

            }
        }
        else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.fullhealthresume)
        {
            GirlGameConfigs.jarToast("full health not implemented..");

        }



    }



    //------------InappCallBacks---------------
    public void InappSuccessCallBacks (Prime31.GooglePurchase purchase)
    {
        Debug.LogError("InappSuccessCallBacks");
        // The product ID is matched against fixed positions in the configured SKU list, so the
        // order of skus has to stay in line with these branches.
        if (purchase.productId == GirlGameConfigs.mee.skus[0])
        {
            Debug.Log("Removed Ads.done.");
            // The string flag lasts across sessions, while no4Popups only affects the running
            // session.
            PlayerPrefs.SetString(GirlGameConfigs.NoAdsDone, "true");
            GirlGameConfigs.no4Popups = true;
        }
        else if (purchase.productId == GirlGameConfigs.mee.skus[1])
        {

            
            // Concatenation builds keys from Pizza0 to Pizza3 and from GirlLock00 to GirlLock33
            // (i=1, j=2 gives GirlLock12). That sets 8 single keys and 32 paired keys to 1.
            for (int i = 0; i < 4; i++)
            {
                PlayerPrefs.SetInt("Pizza" + i, 1);
                PlayerPrefs.SetInt("IceCream" + i, 1);
                for (int j = 0; j < 4; j++)
                {
                    PlayerPrefs.SetInt("GirlLock" + i + j, 1);
                    PlayerPrefs.SetInt("BoyLock" + i + j, 1);
                }
            }

            Debug.Log("Unlock your product here");

        }
        else if (purchase.productId == GirlGameConfigs.mee.skus[2])
        {

            for (int i = 0; i < 4; i++)
            {
                PlayerPrefs.SetInt("Pizza" + i, 1);
                PlayerPrefs.SetInt("IceCream" + i, 1);
                for (int j = 0; j < 4; j++)
                {
                    PlayerPrefs.SetInt("GirlLock" + i + j, 1);
                    PlayerPrefs.SetInt("BoyLock" + i + j, 1);
                }
            }

            Debug.Log("Unlock your product here");
        }
        else if (purchase.productId == GirlGameConfigs.mee.skus[3])
        {
            Debug.Log("Unlock your product here");
        }
        else if (purchase.productId == GirlGameConfigs.discountID)
        {
            Debug.Log("Unlock Pro.done............Discount Rewards hear");
        }

    }


    public void showRotationAds_Start()
    {
        Debug.Log("showRotationAds_Start=" + GirlGameConfigs.currentPageType);
    }

    public void showRotationAds_End()
    {
        Debug.Log("showRotationAds_End = " + GirlGameConfigs.currentPageType);
    }

    /// <summary>
    /// Only shows toasts that include the amount; this method saves nothing.
    /// </summary>
    public void AddCoinsCallBack(int addedcoins)
    {
        GirlGameConfigs.jarToast("Coins added... " + addedcoins);
        GirlGameConfigs.jarToast("Developer pls check Not Implemented AddCoins method in CallBacks Class");

    }

    public void onPromoCodeCallBack(string data)
    {


        // Only the exact string yes is accepted. The stored IsPromocodeUsed marker allows one
        // redemption while it exists.
        if (data == "yes")
        {

            if (string.IsNullOrEmpty(PlayerPrefs.GetString("IsPromocodeUsed", string.Empty)))
            {
                PlayerPrefs.SetString("IsPromocodeUsed", "Used");
                GirlGameConfigs.jarToast("Successfully Promo Code activated..!");
                // Passing zero makes the toast report 0 coins.
                AddCoinsCallBack(0);
            }
            else
            {
                GirlGameConfigs.jarToast("Promo Code already used..!");
            }

        }
        else
        {
            GirlGameConfigs.jarToast("Promo Code Invalid..!");
        }

        // This check runs apart from the one above, so this code first gets the invalid toast and
        // then stores the level unlock values.
        if (data == "bribevia393")
        {
            PlayerPrefs.SetInt("LevelsUnlocked", 9);
            PlayerPrefs.SetInt("ttlevels", 1);

            GirlGameConfigs.jarToast("All Level Unlocked...Go to menu and come back..");
        }
    }



}

/*
 * Runs a rewarded video through the Heyzap incentivized ad API and grants crystals or weapon
 * experience when the video finishes. CallVideoReward starts a coroutine that fetches every
 * quarter second until an ad is available, then sets ready. Update then installs the display
 * listener, shows the ad and clears ready. The listener built in Awake pays out only for a
 * completed view. For both results it clears ready and calls OpenDoublePricePanel. When ads are
 * turned off, Awake disables the whole object.
 */
using UnityEngine;
using System.Collections;
using Heyzap;
using UnityEngine.UI;
using System.Linq;

public class VideoReward : MonoBehaviour
{
    public bool defaultState;
    public int amount;
    public int times;

    DfManager dfManager;
    Shop shop;

    Button btn;

    bool ready;

    public videoReward type; 
    public bool check;
    public bool canChange;

    private HZIncentivizedAd.AdDisplayListener listener;


    private void Awake()
    {
        // When ads are off, the object deactivates before any references are looked up, so those
        // fields stay unset.
        if (!Helpers.DataCont.useAds)
        {
            gameObject.SetActive(false);
            return;
        }

        dfManager = FindObjectOfType<DfManager>();
        shop = FindObjectOfType<Shop>();
        btn = GetComponent<Button>();

        // A non-default button takes its reward type and multiplier from the shared data
        // container, while a default button pays amount times one.
        if (!defaultState)
        {
            type = Helpers.DataCont.videoRewardType;
            times = Helpers.DataCont.times;
        }
        else
            times = 1;

        // The listener is built once here and registered with SetDisplayListener just before each
        // show. It handles only the two incentivized result states and ignores any other.
        listener = delegate (string adState, string adTag)
        {
            if (adState.Equals("incentivized_result_complete"))
            {
                Debug.LogError("incentivized_result_complete");
                // The user has watched the entire video and should be given their reward.

                WatchVideoReward();

                Debug.LogError("incentivized_result_complete");

                ready = false;

                // Both results make the same OpenDoublePricePanel(false, 5) call, so only the
                // payout differs between a finished and an unfinished video.
                dfManager.OpenDoublePricePanel(false, 5);
            }

            if (adState.Equals("incentivized_result_incomplete"))
            {
                Debug.LogError("incentivized_result_incomplete");
                // The user did not watch the entire video and should not be given a reward.

                ready = false;

                dfManager.OpenDoublePricePanel(false, 5);
            }
        };
    }

    private void Update()
    {
        if(ready)
        {
            if (HZIncentivizedAd.IsAvailable())
            {
                // The fetch loop is stopped here as well, because availability is already
                // confirmed.
                StopCoroutine("FetchVideoReward");

                HZIncentivizedAd.SetDisplayListener(listener);
                HZIncentivizedAd.Show();

                ready = false;
            }
        }
    }

    public void CallVideoReward()
    {
        Debug.LogError("CallVideoReward()");

        // Restarting instead of starting keeps repeated presses from running two fetch loops.
        StopCoroutine("FetchVideoReward");
        StartCoroutine("FetchVideoReward");
    }

    IEnumerator FetchVideoReward()
    {
        Debug.LogError("FetchVideoReward()");

        // Each pass calls Fetch and then checks availability, waiting 0.25 s if no ad is ready.
        // The loop ends once ready is set.
        while (!ready)
        {
            Debug.LogError("!ready");

            HZIncentivizedAd.Fetch();

            if (HZIncentivizedAd.IsAvailable())
            {
                ready = true;

                Debug.LogError("ready!!!");

                yield break;
            }

            yield return new WaitForSeconds(0.25f);
        }
    }

    void WatchVideoReward()
    {
        if (shop == null)
            shop = FindObjectOfType<Shop>();

        Debug.LogError("defaultState: " + defaultState);

        if (!defaultState)
        {
            switch (type)
            {
                case videoReward.Coins:

                    // For example, amount 10 with times 3 adds 30 crystals.
                    int amountR = amount * times;

                    shop.Crystals += amountR;
                    Debug.LogError("Coins += " + amountR);

                    break;
                case videoReward.Exp:

                    // The stored value is read as two fields split by ';'. The first is the gun ID
                    // and the second is added to that gun's Experience, so "7;120" adds 120 to gun
                    // 7. The key is then deleted, so the bonus is paid once.
                    if (!string.IsNullOrEmpty(PlayerPrefs.GetString("GunWithMostKills")))
                    {
                        string txt = PlayerPrefs.GetString("GunWithMostKills");
                        string[] split = txt.Split(';');

                        GunClass gun = GunDefinition.FindMyByID(int.Parse(split[0]));

                        if (gun != null)
                        {
                            gun.Experience += int.Parse(split[1]);
                            Helpers.DataCont.SaveGunDataToPlayerPrefs();

                            SetGunsModule sgm = dfManager.GetSetGunsModule();

                            // The displayed Gun is matched by reference to this GunClass among the
                            // set-guns module's children, and its exp bar is refreshed.
                            Gun g = sgm.gunChildren.FirstOrDefault(x => x.myGunClass== gun);
                            g.UpdateExpBar();

                            Debug.LogError("Exp += " + split[1]);

                            PlayerPrefs.DeleteKey("GunWithMostKills");
                        }
                    }
                    else
                    {
                        Debug.LogError("Nema u PP GunWithMostKills");
                    }


                    break;

                default:
                    break;
            }
        }
        else
        {
            // Awake set times to 1 for a default button, so this adds exactly amount.
            int amountR = amount * times;

            shop.Crystals += amountR;
            Debug.LogError("Pogledao reklamu i dobio coine += " + amountR);
        }

        Debug.LogError("Display reward text message");
    }

    /// <summary>
    /// Applies the stored GunWithMostKills experience in the same way as the Exp reward case, and
    /// resets check.
    /// </summary>
    void TestEXP()
    {
        check = false;

        string txt = PlayerPrefs.GetString("GunWithMostKills");
        string[] split = txt.Split(';');

        GunClass gun = GunDefinition.FindMyByID(int.Parse(split[0]));

        if(gun != null)
        {
            gun.Experience += int.Parse(split[1]);
            Helpers.DataCont.SaveGunDataToPlayerPrefs();

            SetGunsModule sgm = dfManager.GetSetGunsModule();

            Gun g = sgm.gunChildren.FirstOrDefault(x => x.myGunClass == gun);
            g.UpdateExpBar();

            Debug.LogError("Exp += " + split[1]);

            PlayerPrefs.DeleteKey("GunWithMostKills");
        }
    }
}

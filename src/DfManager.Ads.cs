/*
 * Shows a video ad whenever ClickCounter reaches a multiple of adsTriggerCount, then polls the
 * HZVideoAd API every 0.1 seconds until a video is ready.
 */
using UnityEngine;
using System.Collections;

public partial class DfManager : MonoBehaviour {

    delegate void ClickCounterChanged();
    public delegate void GetTimeReceived(string timeGlobal);
    public delegate void RefreshAllGunValuesShop();

    public void ShowAds()
    {

        // With adsTriggerCount 5, counts 0, 5, 10 and so on trigger; stopping first keeps a single
        // polling loop running.
        if (ClickCounter % adsTriggerCount == 0)
        {
            StopCoroutine("FetchVideo");
                StartCoroutine("FetchVideo");
                Debug.LogError("Pozvan FetchVideo");

        }
         
    }

    IEnumerator FetchVideo()
    {
        bool isFetch = false;
        while (!isFetch)
        {
            
            Heyzap.HZVideoAd.Fetch();
            if (Heyzap.HZVideoAd.IsAvailable())
            {
                Heyzap.HZVideoAd.Show();
                isFetch = true;
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
        }
        
    }
}

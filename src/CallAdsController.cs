/*
 * Logs the application's data path on Awake; CallAds and StopAds have empty bodies and do nothing
 * when called.
 */
using UnityEngine;

public class CallAdsController : MonoBehaviour {

	private enum  Ads
	{
		Chartboost ,
        NewAds

	}


///////////////////////////////////////
// Awake
///////////////////////////////////////

	void Awake ()
	{
		Debug.Log("put" + Application.dataPath);
	}

    public void CallAds()
    {
        
    }

    public void StopAds()
    {
        
    }
}

/*
 * Starts the Prime31 in-app purchase plugin once at startup and asks it for product data on all
 * SKUs from the shared DataContainer.
 */
using Prime31;
using System.Collections.Generic;
using UnityEngine;

public class InAPP : MonoBehaviour
{
    static System.Action<List<IAPProduct>> productListCallback;

    private void Awake()
    {
        // Loads the container from Resources only when no other script has set it yet.
        if (Helpers.DataCont == null)
        {
            Helpers.DataCont = Resources.Load<DataContainer>("dataContainer");
        }
        IAP.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        IAP.requestProductData(Helpers.DataCont.GetAllSKUs(), Helpers.DataCont.GetAllSKUs(), productList =>
        {
            Debug.LogError("Product list received");
            Utils.logObject(productList);
        });
        DontDestroyOnLoad(this);
    }
}

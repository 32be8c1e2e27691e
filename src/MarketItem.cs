/*
 * Turns a button into an in-app purchase whose product id is the GameObject's name. On enable it
 * rebinds the click handler and marks the item as buyGame when the data container lists the
 * product as non-consumable. On click, consumables grant crystals or a weapon through Shop, while
 * non-consumable and game purchases set PlayerPrefs flags. All rewards are applied inside purchase
 * callbacks, after the store replies.
 */
using UnityEngine.UI;
using UnityEngine;
using Prime31;

public class MarketItem : MonoBehaviour
{

    public bool isCoins;

    string productId;
    public bool buyGame;
    public bool ads;

    void OnEnable()
    {
        // Renaming the GameObject changes which product is bought.
        productId = transform.name;
        Button btn = GetComponent<Button>();
        // Clearing old listeners first stops repeated enables from stacking handlers, so each
        // click starts a single purchase.
        btn.onClick.RemoveAllListeners();

        btn.onClick.AddListener(delegate
        {
            OnClickMe();
        });

        // The shared container is loaded from Resources on first use and reused afterwards.
        if (Helpers.DataCont == null)
        {
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer", typeof(DataContainer));
        }

        // buyGame is only ever set to true here and never cleared.
        if (Helpers.DataCont.IsItemNonConsumableForName(productId))
        {
            buyGame = true;
        }
    }

    void OnClickMe()
    {

        var iap = (InAPP)FindObjectOfType(typeof(InAPP));
        if (iap != null)
        {
        }

        if (Helpers.DataCont == null)
        {
            Helpers.DataCont = Resources.Load<DataContainer>("dataContainer");
        }

        // A missing Shop is only logged; the callbacks then skip the rewards that need it.
        Shop s = FindObjectOfType<Shop>();
        if (s == null)
        {
            Debug.LogError("Shop is null");
        }

        Debug.LogError("Called IAP");

        if (Helpers.DataCont.IsInAppItemConsumable(productId))
        {
            Debug.LogError("Consumable item");

            IAP.purchaseConsumableProduct(productId, (didSucceed, error) =>
            {
                Debug.LogError(string.Format("purchasing product {0} result: {1}", productId, didSucceed));
                if (didSucceed)
                {
                    // A consumable marked as buyGame unlocks its listed keys instead of granting
                    // crystals or a weapon.
                    if (!buyGame)
                    {

                        if (s != null)
                        {
                            if (isCoins)
                            {
                                s.AddCrystals(Helpers.DataCont.GetInAppRewardForName(productId));
                            }
                            else
                            {
                                s.ActivatedGun(Helpers.DataCont.GetWeaponInAppReward(productId));
                            }

                            Debug.LogError("Succsess");
                        }
                    }
                    else
                    {
                        // Each listed key is set to 1 in PlayerPrefs; a null list unlocks nothing.
                        string[] arr = Helpers.DataCont.GetListNonConsumableForName(productId);

                        if (arr != null)
                        {
                            for (int i = 0; i < arr.Length; i++)
                            {
                                PlayerPrefs.SetInt(arr[i], 1);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError("purchase error: " + error);
                }
            });
        }
        else
        {
            Debug.LogError("NonConsumable item");

            IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
            {
                Debug.LogError(string.Format("purchasing product {0} result: {1}", productId, didSucceed));
                if (didSucceed)
                {
                    if (buyGame)
                    {
                        string[] arr = Helpers.DataCont.GetListNonConsumableForName(productId);

                        if (arr != null)
                        {
                            for (int i = 0; i < arr.Length; i++)
                            {
                                PlayerPrefs.SetInt(arr[i], 1);
                            }
                        }
                    }
                    // The RemoveAds flag is written only when a Shop was found and the item is the
                    // ads product.
                    if (s != null)
                    {
                        if (ads)
                        {
                            PlayerPrefs.SetInt("RemoveAds", 1);
                        }
                        Debug.LogError("Succsess");
                    }
                }
                else
                {
                    Debug.LogError("purchase error: " + error);
                }
            });
        }
    }

}

/*
 * A spinning pickup that, when the local non-AI shooter touches it, applies its SuplementType
 * effect: ammo for the selected gun, a crystal, full health, or by default a crystal with a sound.
 * It then reports the pickup and hides under a named parent. StartTimer schedules Deactivate,
 * while Update counts timer down and, on the server, mirrors it into the SupplementHelper record
 * found by id. In tempCampaign mode, coins pay toward the gun from GetGunWithMinPrice, which is
 * unlocked once enough are collected.
 */
using UnityEngine;
using System.Linq;

public class Supplement : MonoBehaviour {
    public SuplementType SuplementType;

    GameManager gManager;
    CameraAudio cAudio;
    Shop shop;
    public string myParent;
    SupplementHelper sh;
    public int baseID;
    /// <summary>
    /// id links this pickup to its SupplementHelper record and network call. A timer of -1 means no
    /// expiry, so StartTimer schedules nothing.
    /// </summary>
    public int id = -1;
    public float timer = -1f;
    GunClass nextGun;

    public void StartTimer()
    {
        if (timer != -1)
            Invoke("Deactivate", timer);
    }

	// Use this for initialization
	void Start () {
        shop = FindObjectOfType(typeof(Shop)) as Shop;
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        cAudio = FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
        // Record with the same id among the supplements GameManager has dropped; the server writes
        // the countdown into it.
        sh = gManager.allSupplementsDroppedEver.FirstOrDefault(s => s.id == id);
        if (Constants.GAMEMODE == ModType.tempCampaign)
        {
            nextGun = GetNextGun();
        }
	}

    GunClass GetNextGun()
    {
        nextGun = gManager.GetGunWithMinPrice();
        return nextGun;
    }

	// Update is called once per frame
	void Update () {
        // Spins 40 degrees per second about its y axis. The countdown stops at 0, and any
        // non-positive timer, including -1, is set to 0 on the first frame.
        transform.Rotate(0, 40 * Time.deltaTime, 0);
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            // Mirrored only on the server and outside tempCampaign mode.
            if (Network.isServer && Constants.GAMEMODE != ModType.tempCampaign)
            {
                sh.timer = this.timer;
            }
        }
        else
        {
            this.timer = 0;
            if (Network.isServer && Constants.GAMEMODE != ModType.tempCampaign)
            {
                sh.timer = this.timer;
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        // Only the living local player's own shooter, when it is not AI, collects the pickup.
        if (other.tag == "Player" && !gManager.iAmDead && other.gameObject == Helpers.GetShooter() && !other.GetComponent<CharConnector>().isAI)
        {
            switch (this.SuplementType)
            {
                case SuplementType.Bullet:
                    other.GetComponent<CharConnector>().AddSupplement(gManager.GunSelected.ID);
                    gManager.ChickNotification("Ammo collected!", false, false, false);
                    gManager.ShowBullets();
                    break;
                case SuplementType.Coin:
                    // Falls back to a Shop on GameManager's object if Start found none.
                    if (shop == null)
                    {
                        shop = gManager.transform.GetComponent<Shop>();
                    }
                    shop.Crystals++;
                    // With the Coins video reward a persistent counter also grows. It starts at 1 when the
                    // key does not exist yet.
                    if (Helpers.DataCont.videoRewardType == videoReward.Coins)
                    {
                        if (PlayerPrefs.HasKey("CollectedCoins"))
                        {
                            int tempCoins = PlayerPrefs.GetInt("CollectedCoins");
                            tempCoins++;
                            PlayerPrefs.SetInt("CollectedCoins", tempCoins);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("CollectedCoins", 1);
                        }
                    }
                    if(Constants.GAMEMODE == ModType.tempCampaign) {
                        if(nextGun != null) {
                            int cost = nextGun.Cost;
                            // Example: cost 10 with 7 crystals gives dif 3 and "Just 3 left!". At
                            // 0 or below, the cost is deducted and the next gun is fetched,
                            // unlocked and selected. The temp campaign step then runs again with
                            // repeatTmpQuest set to false.
                            int dif = cost - shop.Crystals;
                            if(dif > 0) {
                                gManager.ChickNotification("You collected 1 coin! Just " +(cost - shop.Crystals) + " left! Hurry up!",false,false,false);
                            }
                            else {
                                gManager.ChickNotification("Cestitam,Skupio si dovoljno za " + nextGun.Name + " :) ", false, false, false);
                                shop.Crystals -= nextGun.Cost;
                                nextGun = GetNextGun();
                                shop.ActivateGunForTempCampaign(nextGun.ID);
                                gManager.SelectUnlockWeapon(nextGun.ID);
                                gManager.SetDefaultGuns();
                                gManager.repeatTmpQuest = false;
                                gManager.TempCampagnManager();
                            }
                        }
                    }
                    else {
                        gManager.ChickNotification("You collected 1 coin!", false, false, false);
                    }
                    break;
                case SuplementType.MedicKit:
                    gManager.ChickNotification("You have full health now!", false, false, false);
                    gManager.PickedUpFullHealth();
                    break;
                default:
                    cAudio.PlayEffect("CoinCollect");
                    shop.Crystals++;
                    gManager.ChickNotification("You collected 1 coin!", false, false, false);
                    break;
            }
            // Every pickup type is counted by baseID and reported over the network by id.
            gManager.IncreaseSuplemetsPickup(baseID);
            gManager.CallTurnSupplementOverNetwork(id);
            // An empty myParent falls back to "Suplements". The pickup is hidden under that
            // object, and cancelling Deactivate drops the pending timer hide.
            if (myParent == string.Empty)
                myParent = "Suplements";
            Transform parentObj = GameObject.Find(myParent).transform;
            this.transform.parent = parentObj;
            this.gameObject.SetActive(false);
            CancelInvoke("Deactivate");
        }
    }

    /// <summary>
    /// Timer expiry: the same reparent and hide as a pickup, but with no effect and no network
    /// report.
    /// </summary>
    void Deactivate()
    {
        Transform parentObj;
        if (myParent == string.Empty)
        {
            myParent = "Suplements";
            parentObj = GameObject.Find(myParent).transform;
        }
        else
        {
            parentObj = GameObject.Find(myParent).transform;
        }
        this.transform.parent = parentObj;
        this.gameObject.SetActive(false);
    }

}

/// <summary>
/// Serializable data for one dropped supplement; on the server, Supplement.Update keeps timer in
/// step with the pickup's countdown.
/// </summary>
[System.Serializable]
public class SupplementHelper
{
    public int id;
    public bool isActive;
    public string name;
    public float x;
    public float y;
    public float z;
    public float timer;
}

/*
 * Keeps the player's two currencies, crystals and chips, in PlayerPrefs and spends crystals on
 * guns, upgrades, boosts, ammo, health and vision modes. Every balance change goes through the
 * Crystals or Chips setter. The setter reports a GameAnalytics resource event and saves the value.
 * It then refreshes the coin labels on the menu manager in the scene with build index 0, or on
 * GameManager in other scenes. Purchase methods check the balance, deduct through the setter,
 * update the gun or player, and show a GameManager notification in gameplay scenes. Manager
 * references are cached lazily with FindObjectOfType, and gun unlocks are announced through
 * WeaponActivated.
 */
using System;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Shop : MonoBehaviour
{
    //dele for weapons
    public delegate void ShopEventHandler(GunClass weapon);
    /// <summary>
    /// Raised with the gun after ActivateGunForTempCampaign and after a successful purchase or
    /// upgrade in ActivatedGun. In ActivatedGun, the authorization sync and the local weapon save
    /// run only when this event has a subscriber.
    /// </summary>
    public event ShopEventHandler WeaponActivated;

    private MenuManagerLightSaber dfManager;
    private DfManager dfManagerOld;
    private GameManager gManager;
    private ActiveGuns activeGuns;
    /// <summary>
    /// Default balance that Awake writes to PlayerPrefs when no saved value exists; after that the
    /// field mirrors the stored key.
    /// </summary>
    private int crystals = 50;
    private int chips = 20;

    /// <summary>
    /// Set in Awake when the loaded scene has build index 0. It decides whether the setters update
    /// the menu managers or GameManager.
    /// </summary>
    private bool inMain = false;
    private AutorizationController autorizationCtrl;

    public int Crystals
    {
        get
        {
            // The getter rereads PlayerPrefs on every access, so a value stored under the key
            // elsewhere takes precedence over the cached field.
            if (PlayerPrefs.HasKey("crystals")) crystals = PlayerPrefs.GetInt("crystals");
            return crystals;
        }
        set
        {
            // The managers are looked up again on every set, because the scene may have changed
            // since the last lookup.
            if (inMain)
            {
                dfManager = FindObjectOfType(typeof(MenuManagerLightSaber)) as MenuManagerLightSaber;
            }
            else
            {
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
            }


            // In scene 0, DfManager is the fallback label target when no MenuManagerLightSaber
            // exists. In other scenes, dfManager keeps whatever an earlier set found.
            if (dfManager == null)
            {
                dfManagerOld = FindObjectOfType(typeof(DfManager)) as DfManager;
            }

            // Compares the old balance with the new one to choose sink or source. The amount sent
            // is the new balance: going from 50 to 40 reports a sink of 40. Equal values send no
            // event.
            if (crystals > value)
            {
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coins", value, "Coin", "Potrosio Block Coin");
            }
            else if (crystals < value)
            {
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coins", value, "Coin", " Dobio Block Coin");
            }
            crystals = value;

         

            if (autorizationCtrl == null)
            {
                autorizationCtrl = FindObjectOfType<AutorizationController>();
            }

            // The value is saved before the sync and the label update, so the getter already
            // returns the new value when those run.
            PlayerPrefs.SetInt("crystals", crystals);
            // Pushes game data through the authorization controller when one exists in the scene;
            // the Chips setter has no such sync.
            if (autorizationCtrl != null) autorizationCtrl.SetGameData(true);

            if (inMain)
            {
                if (dfManager)
                {
                    dfManager.UpdateAllCoinsTextValues(crystals, CoinsControl.CoinType.Crystal);
                }
                else
                {
                    dfManagerOld.UpdateAllCoinsTextValues(crystals);
                }
            }
            else
            {
                gManager.UpdateAllCoinsTextValues(crystals);
            }
        }
    }

    public int Chips
    {
        get
        {
            if (PlayerPrefs.HasKey("chips")) chips = PlayerPrefs.GetInt("chips");
            return chips;
        }
        set
        {
            if (inMain)
            {
                dfManager = FindObjectOfType(typeof(MenuManagerLightSaber)) as MenuManagerLightSaber;
            }
            else
            {
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
            }


            if (chips > value)
            {
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "chips", value, "Coin", "Potrosio Block Coin");
            }
            else if (chips < value)
            {
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "chips", value, "Coin", " Dobio Block Coin");
            }
            chips = value;

            PlayerPrefs.SetInt("chips", chips);


            if (inMain)
            {
                // In scene 0, chip labels are updated only when MenuManagerLightSaber exists;
                // unlike crystals, there is no fallback to DfManager.
                if (dfManager)
                {
                    dfManager.UpdateAllCoinsTextValues(chips, CoinsControl.CoinType.Chip);
                }
            }
            else
            {
                gManager.UpdateAllCoinsTextValues(chips);
            }
        }
    }

    /// <summary>
    /// Seeds PlayerPrefs with the default balances on the first run, so the getters' HasKey checks
    /// find a value from then on.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.HasKey("crystals"))
            crystals = PlayerPrefs.GetInt("crystals");
        else
            PlayerPrefs.SetInt("crystals", crystals);


        if (PlayerPrefs.HasKey("chips"))
            chips = PlayerPrefs.GetInt("chips");
        else
            PlayerPrefs.SetInt("chips", chips);

        if (Application.loadedLevel == 0)
        {
            inMain = true;
        }

        autorizationCtrl = FindObjectOfType<AutorizationController>();
    }

    /// <summary>
    /// Unlocks a gun without charging and without any level check. An already unlocked gun is left
    /// unchanged, but WeaponActivated still fires.
    /// </summary>
    public void ActivateGunForTempCampaign(int id)
    {
        GunClass gunClass = GunDefinition.FindMyByID(id);

        if (!gunClass.Unlocked)
        {
            gunClass.Unlocked = true;
            // Level -1 marks a freshly unlocked gun, so its first upgrade reads gunLevels[0].
            gunClass.GunLevel = -1;

            // Outside scene 0, the gun is also added to the in-game weapon scroller obtained from
            // GameManager.
            if (Application.loadedLevel != 0)
            {
                if (activeGuns == null)
                {
                    if (gManager == null)
                    {
                        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
                    }
                    activeGuns = gManager.GetActiveGuns();
                }

                activeGuns.AddGunToScroller(gunClass);
            }
        }

        if (this.WeaponActivated != null) WeaponActivated(gunClass);
    }

    /// <summary>
    /// Buys a locked gun for gun.Cost, or upgrades an unlocked one for the cost of its next level,
    /// paying in crystals. An unknown ID throws. When funds are short, a notification is shown and
    /// the method returns without changes; in scene 0 the upgrade case shows no message.
    /// </summary>
    public void ActivatedGun(int gunID)
    {
        GunClass gun = GunDefinition.FindMyByID(gunID);
        if (gun == null)
        {
            throw new InvalidCastException();
        }



        // Upgrades stop at the last entry of gunLevels: with three levels and GunLevel 2, nothing
        // happens. This check also covers locked guns, so a locked gun whose GunLevel is at or
        // above Count - 1 cannot be bought here.
        if (gun.GunLevel < gun.gunLevels.Count - 1)
        {
            if (gun.GunLevel >= gun.gunLevels.Count - 1) return;

            if (gun.Unlocked)
            {
                // GunLevel + 1 is the index of the next level; for a gun just bought at level -1
                // it is 0.
                if (Crystals < gun.gunLevels[gun.GunLevel + 1].cost)
                {
                    if (Application.loadedLevel == 0)
                    {
                    }
                    else
                    {
                        if (gManager == null)
                        {
                            gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
                        }
                        gManager.GlobalNotification("You don't have enough Block coins. Get some more!", false);
                    }
                    return;
                }
            }
            else
            {
                if (Crystals < gun.Cost)
                {
                    if (Application.loadedLevel == 0)
                    {
                        if (dfManagerOld == null)
                        {
                            dfManagerOld = FindObjectOfType<DfManager>();
                        }
                        dfManagerOld.GlobalNotification("You don't have enough Block coins. Get some more!", false);
                    }
                    else
                    {
                        if (gManager == null)
                        {
                            gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
                        }
                        gManager.GlobalNotification("You don't have enough Block coins. Get some more!", false);
                    }
                    return;
                }
            }



            if (gun.Unlocked)
            {
                // The deduction runs through the Crystals setter, which also saves, syncs and
                // refreshes the labels.
                Crystals -= gun.gunLevels[gun.GunLevel + 1].cost;

                GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coins", gun.Cost, "Gun Upgrade", gun.Name);
            }
            else
            {
                Crystals -= gun.Cost;
                

                GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coins", gun.Cost, "Gun Buy", gun.Name);
            }


            // The unlock happens after payment, so a bought gun starts at level -1 and its first
            // upgrade costs gunLevels[0].cost.
            if (!gun.Unlocked)
            {
                gun.Unlocked = true;
                gun.GunLevel = -1;

                if (Application.loadedLevel != 0)
                {
                    if (activeGuns == null)
                    {
                        if (gManager == null)
                        {
                            gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
                        }
                        activeGuns = gManager.GetActiveGuns();
                    }

                    activeGuns.AddGunToScroller(gun);
                }
            }

            if (this.WeaponActivated != null)
            {
                WeaponActivated(gun);


                if (autorizationCtrl)
                {
                    autorizationCtrl.SendGunData(gun, true);
                }


                // Weapons are saved locally only when the player is not logged in.
                if (!Constants.IS_LOGGED_IN)
                {
                    Helpers.DataCont.SaveCharacterSpecificWeapons();
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when the gun is unlocked, crystals cover BoostCost and the boost is not
    /// yet active, and it deducts the cost in that case. BoostActive itself is not changed here.
    /// Locked guns return false with no message.
    /// </summary>
    public bool BoostActivatedGun(GunClass gun)
    {
        bool retVal = false;
        if (gun == null)
        {
            throw new InvalidCastException();
        }
        if (gun.Unlocked)
        {
            if (Crystals < gun.BoostCost)
            {
                if (Application.loadedLevel == 0)
                {
                }
                else
                {
                    if (gManager == null)
                    {
                        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
                    }
                    gManager.GlobalNotification("You don't have enough Block coins. Get some more!", false);
                }
                return false;
            }
            if (!gun.BoostActive)
            {
                Crystals -= gun.BoostCost;

                GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coins", gun.BoostCost, "Buy Boost", gun.Name);
                return true;
            }
            else
            {
                if (Application.loadedLevel == 0)
                {
                }
                else
                {
                    if (gManager == null)
                    {
                        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
                    }
                    gManager.GlobalNotification("Boost is already active!", false);
                }
                return false;
            }

        }
        return false;
    }

    public void AddCrystals(int coins)
    {
        // Negative amounts also pass through; the setter then reports a sink.
        Crystals += coins;
    }

    public void AddChips(int coins)
    {
        Chips += coins;
    }

    /// <summary>
    /// Credits the coins of the in-app item whose Sku_item matches product; an unknown SKU is only
    /// logged. Adding through the setter first repeats the manager lookup for the current scene,
    /// and the sound choice below then uses the refreshed reference.
    /// </summary>
    public void AddGoldCoins(string product)
    {
        Debug.Log("Shop-> AddGoldCoins" + product);
        InAppItem item = Helpers.DataCont.inApps.FirstOrDefault(g => g.Sku_item == product);
        if (item != null)
        {
            Crystals += item.Coins;
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coins", item.Coins, "IAP", product);
            if (dfManager != null)
            {
                dfManager.cm.PlayEffect("Kasa");
            }
            else if (gManager != null)
            {
                gManager.CameraAudio.PlayEffect("Kasa");
            }

            if (Application.loadedLevel == 0)
            {
            }
            else
            {
                if (gManager != null)
                {
                    gManager.GlobalNotification(string.Format("You got {0} block coins.", item.Coins), true);
                }
            }
        }
        else
        {
            Debug.Log("ne postoji product sa sku:" + product);
        }
    }

    /// <summary>
    /// Refills the selected gun for one crystal. The gun counts as full when BulletsMax equals
    /// BulletsMaxDefault and BulletsNow equals BulletsInClip, and only then is the purchase
    /// refused.
    /// </summary>
    public void FullAmmoForWeapon()
    {
        if (Crystals < 1)
        {
            if (gManager == null)
            {
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
            }
            gManager.ChickNotification("You don't have enough Block coins. Get some more!", false, false, false);
        }
        else
        {
            if (gManager == null)
            {
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
            }
            if (gManager.GunSelected.BulletsMax == gManager.GunSelected.BulletsMaxDefault && gManager.GunSelected.BulletsNow == gManager.GunSelected.BulletsInClip)
            {
                gManager.ChickNotification("You already have full ammo for this weapon!", false, false, false);
            }
            else
            {
                Crystals--;

                GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coins", 1, "Buy Full Ammo", "Buy Full Ammo");
                gManager.character.AddBullets(gManager.GunSelected.ID);
                // The selected gun is fetched again by ID after AddBullets. Entries in the active
                // gun list with the same ID are then replaced with that object, so the scroller
                // list and the selection match.
                gManager.GunSelected = GunDefinition.FindMyByID(gManager.GunSelected.ID);
                gManager.ChickNotification(gManager.GunSelected.Name + "animController.AddBullets for this weapon!", false, false, false);
                gManager.ShowBullets();
                gManager.ChickNotification("You have purchased  clip of ammunition!", false, false, false);
                gManager.btnFullAmmo.GetComponent<Image>().color = new Color(1, 1, 1, 1f);

                if (activeGuns == null)
                {
                    activeGuns = gManager.GetActiveGuns();
                }

                for (int i = 0; i < activeGuns.glist.Count; i++)
                {
                    if (activeGuns.glist[i].ID == gManager.GunSelected.ID)
                    {
                        activeGuns.glist[i] = gManager.GunSelected;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Costs one crystal and is refused when health is already at maximum or the player is dead.
    /// Single player compares the shooter's HealthAndDamage with the character's MaxVitalityPoints;
    /// other modes compare GameManager's Health with MaxHealth. Only the single-player path sends
    /// an analytics event.
    /// </summary>
    public void BuyMaxHealth()
    {

        if (Crystals < 1)
        {
            if (gManager == null)
            {
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
            }
            gManager.ChickNotification("You don't have enough Block coins. Get some more!", false, false, false);
        }
        else
        {
            if (Constants.IS_SINGLE_PLAYER)
            {
                GameObject shooter = Helpers.GetShooter();
                CharConnector animcontroller = shooter.GetComponent<CharConnector>();
                HealthAndDamage hDamage = animcontroller.hDamage;
                if (gManager == null)
                {
                    // When nothing is cached, the GameManager reference is taken from the
                    // shooter's CharConnector.
                    gManager = animcontroller.gManager;
                }
                if (hDamage.Health < animcontroller.Character.MaxVitalityPoints && !gManager.iAmDead)
                {
                    Crystals--;
                    GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coins", 1, "Buy Max Health", "Buy Max Health");
                    hDamage.SetMaxHealth();
                    gManager.ChickNotification("You have purchased  full health!", false, false, false);
                    gManager.btnFullHP.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
                }
                else
                {
                    if (gManager == null)
                    {
                        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
                    }
                    gManager.ChickNotification("You already have full health!", false, false, false);
                }
            }
            else
            {
                if (gManager == null)
                {
                    gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
                }
                if (gManager.Health < gManager.MaxHealth && !gManager.iAmDead)
                {
                    Crystals--;
                    Helpers.GetShooter().GetComponent<HealthAndDamage>().SetMaxHealth();
                    if (gManager == null)
                    {
                        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
                    }
                    gManager.ChickNotification("You have purchased  full health!", false, false, false);
                    gManager.btnFullHP.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
                }
                else
                {
                    gManager.ChickNotification("You already have full health!", false, false, false);
                }
            }
        }
    }

    /// <summary>
    /// Charges one crystal and refills every gun through GunDefinition, without checking whether
    /// any ammo is missing.
    /// </summary>
    public void FullAmmoForAllWeapons()
    {
        if (Crystals < 1)
        {
            if (gManager == null)
            {
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
            }
            gManager.ChickNotification("You don't have enough Block coins. Get some more!", false, false, false);
        }
        else
        {
            Crystals--;
            GunDefinition.FullAmmo();
            if (gManager == null)
            {
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
            }
            gManager.ShowBullets();
            gManager.ChickNotification("You have purchased  full ammo!", false, false, false);
            gManager.btnFullAmmo.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
        }
    }

    /// <summary>
    /// Deducts 200 crystals when the balance allows; otherwise nothing happens and no message is
    /// shown.
    /// </summary>
    public void BuyAdsControl()
    {
        if (Crystals >= 200)
        {
            Crystals -= 200;
        }
    }

    /// <summary>
    /// Costs 35 crystals and stores the NightVision flag as 1 in PlayerPrefs. In gameplay scenes,
    /// the buy button is hidden and the vision buttons are shown.
    /// </summary>
    public void BuyNightVision()
    {
        if (Crystals >= 35)
        {
            Crystals -= 35;

            GameAnalytics.NewDesignEvent("Weapons:Buy:Radar");
            PlayerPrefs.SetInt("NightVision", 1);
            if (Application.loadedLevel == 0)
            {
            }
            else
            {
                if (gManager == null)
                {
                    gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
                }
                gManager.GlobalNotification("You have purchased  Night Vision", true);
                gManager.btnNightVisionUGUI.gameObject.SetActive(false);
                gManager.btnNightVision.gameObject.SetActive(true);
                gManager.btnVision.gameObject.SetActive(true);
            }
        }
        else
        {
            if (Application.loadedLevel == 0)
            {
            }
            else
            {
                if (gManager == null)
                {
                    gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
                }
                gManager.GlobalNotification("You don't have enough Block coins. Get some more!", false);
            }
        }
    }

    /// <summary>
    /// Same flow as BuyNightVision, using the ThermalVision flag and the thermal buttons.
    /// </summary>
    public void BuyThermalVision()
    {
        if (Crystals >= 35)
        {
            Crystals -= 35;

            GameAnalytics.NewDesignEvent("Weapons:Buy:Radar");
            PlayerPrefs.SetInt("ThermalVision", 1);
            if (Application.loadedLevel == 0)
            {
            }
            else
            {
                if (gManager == null)
                {
                    gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
                }
                gManager.GlobalNotification("You have purchased  Thermal Vision", true);
                gManager.btnThermalUGUI.gameObject.SetActive(false);
                gManager.btnThermalVision.gameObject.SetActive(true);
                gManager.btnVision.gameObject.SetActive(true);
            }
        }
        else
        {
            if (Application.loadedLevel == 0)
            {
            }
            else
            {
                if (gManager == null)
                {
                    gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
                }
                gManager.GlobalNotification("You don't have enough Block coins. Get some more!", false);
            }
        }
    }
}

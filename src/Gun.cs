/*
 * Drives one weapon card in a shop screen. AwakeCall binds the card's UI children, subscribes to
 * the Shop's WeaponActivated event and fills labels, sliders and the buy/upgrade button from a
 * GunClass. A click goes to Shop.ActivatedGun, and onActivatedGun, subscribed to WeaponActivated,
 * unlocks or levels the gun, notifies the scene manager through reflection and saves gun data.
 * Experience is measured against the step list in Helpers.DataCont.stepLists[6]; AddExpirience
 * raises and clamps it, then redraws the XP bar. A bought experience boost gets an end time from a
 * fetched date and counts down in Update until it clears and saves.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

public class Gun : MonoBehaviour {
    public TextMeshProUGUI lblTimer;
    public TextMeshProUGUI cena;
    public TextMeshProUGUI lblName;
    public TextMeshProUGUI lblDesc;
    public TextMeshProUGUI firerate;
    public TextMeshProUGUI metci;
    public TextMeshProUGUI snaga;

    public Slider sldUpgrades;

    public Button btnBuy;

    public TextMeshProUGUI btnBuyText;

    public Button btnBoost;

    //dodaci za upgrade expa
    public Slider gunExperience;
    public Slider gunExperienceMax;
    public TextMeshProUGUI gunExpLabel;
    public TextMeshProUGUI lblLevel;
    //dodaci za upgrade expa

    public Transform pnlBoost;
    public Button btnYes;
    public Button btnNo;
    public TextMeshProUGUI lblBoost;
    public Transform modelParent;
    private DfManager dfManager;
    private Component managerRef;
    [HideInInspector]
    public GunClass myGunClass = default(GunClass);
    private int GunLvl = 1;
    /// <summary>
    /// Recomputed in AwakeCall as the last index of gunLevels, so a gun with 3 levels has a max of
    /// 2; this starting value only holds until then.
    /// </summary>
    private int MaxGunLevel = 2;
    private bool hadResponse;
    private int daysActivated;
    private string gunName = string.Empty;
    [HideInInspector]
    public int gunID = -1;
    private GameObject gunPrefab;

    /// <summary>
    /// Set by GunIsInBooster while a boost still has time left; Update only counts LevelTimer down
    /// while this is true.
    /// </summary>
    public bool timerRunning;
    private float boostTimer = 10.0f;

    /// <summary>
    /// The setter also rewrites lblTimer, so every assignment, including the decrement Update makes
    /// each frame, refreshes the label; 93784 seconds shows as 1d:02h:03m:04s.
    /// </summary>
    public float LevelTimer
    {
        get
        {
            return boostTimer;
        }
        set
        {
            boostTimer = value;
            System.TimeSpan timeWorld = System.TimeSpan.FromSeconds(boostTimer);
            string timeStr =
                string.Format("{0:D1}d:{1:D2}h:{2:D2}m:{3:D2}s", timeWorld.Days,
                              timeWorld.Hours, timeWorld.Minutes,
                              timeWorld.Seconds);
            lblTimer.text = timeStr;
        }
    }
   
    public string GunName {
        get { return this.gunName; }
        set { this.gunName = value; }
    }

    /// <summary>
    /// Re-checks the boost each time the card becomes active; CheckForBoostACtiveTimer only does
    /// work when the assigned gun has BoostActive set.
    /// </summary>
    void OnEnable ()
    {
        CheckForBoostACtiveTimer();
    }

    /// <summary>
    /// Builds the whole card from gunClass and can run more than once, since RefreshMyValues calls
    /// it again to redraw.
    /// </summary>
    public void AwakeCall (GunClass gunClass) {
        Shop c = FindObjectOfType<Shop>();
        if(c != null)
        {
            // Removing before adding leaves a single subscription when AwakeCall runs repeatedly
            // on the same card.
            c.WeaponActivated -= this.onActivatedGun;
            c.WeaponActivated += this.onActivatedGun;
        }
        // Replaces the serialized UI references with lookups by child name, so the card's
        // hierarchy must contain each of those children.
        RefreshReferences();
        this.myGunClass = gunClass;
       
        // Scene 0 uses a DfManager as managerRef and other scenes use a GameManager, both found by
        // type name; the lookup only runs while managerRef is still null, so later calls keep the
        // first manager found.
        if (Application.loadedLevel == 0) {
            Type type = Type.GetType("DfManager");
            dfManager = FindObjectOfType<DfManager>();
            if (managerRef == null)
                managerRef = (Component) FindObjectOfType(type);
            if(managerRef.GetType() == typeof(DfManager))
            {
                DfManager df = (DfManager) managerRef;
            }
        } else {
            Type type = Type.GetType("GameManager");
            if (managerRef == null)
                managerRef = (Component) FindObjectOfType(type);
        }

       
        GunName = this.myGunClass.Name;
        this.gunID = this.myGunClass.ID;
        lblName.text = GunName;
        lblDesc.text = this.myGunClass.Description;
        if(lblLevel == null)
            lblLevel = this.transform.FindChild("lblLevel").GetComponent<TextMeshProUGUI>();
        lblLevel.text = "Level:  " + this.myGunClass.GunLevel;
        // The highest valid index into gunLevels.
        MaxGunLevel = (gunClass.gunLevels as List<GunLevel>).Count() - 1;

        SetColorsForButton(btnBuy);

        
        // An unlocked gun below max shows the price of its next level; otherwise the current
        // level's price is used. For example, an unlocked gun at level 0 with 3 levels shows
        // gunLevels[1].cost.
        if(myGunClass.GunLevel < MaxGunLevel && myGunClass.Unlocked)
        myGunClass.Cost = gunClass.gunLevels[myGunClass.GunLevel + 1].cost;
        else
            myGunClass.Cost = gunClass.gunLevels[myGunClass.GunLevel].cost;
        
        
        // Resetting before the branches means every branch ends with exactly one clickGun listener
        // on the button.
        btnBuy.onClick.RemoveAllListeners();
        btnBuy.onClick.AddListener(this.clickGun);
        if (myGunClass.isAvailableInThisGame && myGunClass.Unlocked) {
            btnBuy.onClick.RemoveAllListeners();
            btnBuy.onClick.AddListener(this.clickGun);
            // In upgrade mode the button is only visible once the gun's XP reaches the next
            // level's threshold.
            if (myGunClass.GunLevel < MaxGunLevel) {
                if (HasEnoughExperienceToUpgrade()) {
                    btnBuy.gameObject.SetActive(true);
                }
                else {
                    btnBuy.gameObject.SetActive(false);
                }
                btnBuyText.text = "Upgrade";
                cena.text = myGunClass.Cost.ToString();
            }
            else {
                btnBuy.gameObject.SetActive(true);
                btnBoost.gameObject.SetActive(false);
                // At max level the button stays visible showing Max, but its Button component is
                // disabled so it takes no clicks.
                this.btnBuy.enabled = false;
                btnBuyText.text = "Max";
                cena.text = "0";
                gunExpLabel.gameObject.SetActive(false);
            }
        }
        else if (myGunClass.isAvailableInThisGame && !myGunClass.Unlocked) {
            btnBuy.gameObject.SetActive(true);
            btnBuyText.text = "Buy";
            btnBuy.onClick.RemoveAllListeners();
            btnBuy.onClick.AddListener(this.clickGun);
            cena.text = myGunClass.Cost.ToString();
        }
        else {
            btnBuy.gameObject.SetActive(false);
            btnBuyText.text = "Buy";
            cena.text = myGunClass.Cost.ToString();
        }

        if (gunName != "MachineGun" || gunName != "Tesla" || gunName != "MiniGun") {
            metci.text = "AMMO: " + myGunClass.BulletsInClip.ToString() + " / " + myGunClass.BulletsMax.ToString();
        }
        else {
            metci.text = "1";
        }
        snaga.text = "DAMAGE: " + myGunClass.Damage.ToString();

        // Shows one minus Pause, so a Pause of 0.25 displays as 0.75.
        firerate.text = "FIRE RATE: " + (1f - myGunClass.Pause).ToString();
        sldUpgrades.minValue = 0;
        // stepLists is filled lazily by SetAchivments; the XP code below indexes stepLists[6] and
        // needs it populated.
        if (Helpers.DataCont.stepLists.Count == 0) {
            Helpers.DataCont.SetAchivments();
        }
        sldUpgrades.maxValue = MaxGunLevel;
        sldUpgrades.value = myGunClass.GunLevel;

        if(gunExperience == null)
            gunExperience = this.transform.FindChild("slXPBar").GetComponent<Slider>();
        if (gunExperienceMax == null)
            gunExperienceMax = this.transform.FindChild("slXPBarMax").GetComponent<Slider>();
        // x and y are the bounds of the step band the XP currently sits in and become the slider
        // range; z is the threshold for the gun's next level, and slXPBarMax appears once XP
        // passes it.
        Vector3 xpValuePerLevel = GetStepForGun(myGunClass);
        gunExperience.minValue = xpValuePerLevel.x;
        gunExperience.maxValue = xpValuePerLevel.y;
        gunExperience.value = myGunClass.Experience;
        if(gunExperience.value > xpValuePerLevel.z) {
            gunExperienceMax.gameObject.SetActive(true);
        }
        else {
            gunExperienceMax.gameObject.SetActive(false);
        }


        // Shows rounded XP against that next-level threshold, e.g. XP: 120 / 200.
        gunExpLabel.text = "XP: " + Mathf.RoundToInt(myGunClass.Experience) + " / " + Mathf.RoundToInt(xpValuePerLevel.z);

        if (!PlayerPrefs.HasKey("GunData")) // ako ikad nije sejvovan guneData i ne postoji kljuc GunData inicijalno se mora setovati i sejvovati
        {
            Helpers.DataCont.SaveGunDataToPlayerPrefs();
        }
        GameObject panelEx = this.transform.Find("pnlExperience").gameObject;
        // The experience panel, boost button and timer label are only shown when useChest is set.
        if(Helpers.DataCont.useChest)
        {
            panelEx.SetActive(true);
            btnBoost.gameObject.SetActive(true);
            lblTimer.gameObject.SetActive(true);
        }
        else
        {
            panelEx.SetActive(false);
            btnBoost.gameObject.SetActive(false);
            lblTimer.gameObject.SetActive(false);
        }

        if(!myGunClass.Unlocked || myGunClass.GunLevel == MaxGunLevel)
            btnBoost.gameObject.SetActive(false);

        // A running boost hides the purchase button and starts the coroutine that fetches the
        // current time and resumes the countdown.
        if(myGunClass.BoostActive)
        {
            btnBoost.gameObject.SetActive(false);
            CheckForBoostACtiveTimer();
        }
        else
        {
            btnBoost.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Handles Shop.WeaponActivated. For a locked gun it sets Unlocked and keeps currentLevel at 0,
    /// which counts as a purchase; for an unlocked gun currentLevel becomes GunLevel + 1, which
    /// counts as an upgrade and advances the WeaponUpgrade achievement by 1.
    /// GunDefinition.UpgradeById then applies that level.
    /// </summary>
    public void onActivatedGun (GunClass gun) {
        if (gun.ID != gunID) {
            return;
        }
        myGunClass = gun;
        int currentLevel = 0;

        if(myGunClass.Unlocked)
        {
            currentLevel = myGunClass.GunLevel + 1;

            if(currentLevel > 0)
            {
                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.WeaponUpgrade, myGunClass.ID, 1);
                Achivements.singleton.SaveAchievements();
            }
        }
        else
            myGunClass.Unlocked = true;
       
        GunDefinition.UpgradeById(gun.ID, currentLevel);

        //dodano zbog mogucnosti kupovine u inGame custom shopu
        if(Application.loadedLevel != 0)
            managerRef.GetType().GetMethod("RefreshQuickBarSlots").Invoke(managerRef, null);

        
        // Sniper guns get 1 round in BulletsNow after activation; every other type is refilled to
        // BulletsInClip.
        if(myGunClass.Type != GunType.Sniper) // sniper je jedini koji igra sa rafalima
        {
            myGunClass.BulletsNow = myGunClass.BulletsInClip;
        }
        else
        {
            myGunClass.BulletsNow = 1;
        }
            

        // currentLevel is the level just bought; below MaxGunLevel the card stays in upgrade mode,
        // so any MarketItem component is removed from the button and clickGun is rebound as the
        // only listener.
        if (currentLevel < MaxGunLevel) {
            if (HasEnoughExperienceToUpgrade()) {
                btnBuy.gameObject.SetActive(true);
            }
            else {
                btnBuy.gameObject.SetActive(false);
            }
            btnBuy.name = "btnBuy";
            if (btnBuy.GetComponent<MarketItem>()) {
                Destroy(btnBuy.GetComponent<MarketItem>());
            }
            btnBuy.onClick.RemoveAllListeners();
            btnBuy.onClick.AddListener(this.clickGun);
            btnBuyText.text = "Upgrade";
            btnBuy.interactable = true;
            cena.text = myGunClass.Cost.ToString();
            
            // GA - ova metoda kreira event za kupovinu upgradea Guna

            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "Coins", gun.Cost, "Gun Buy", gun.Name );
        }
        else {
            cena.text = "0";
        }

        if(gunName != "Machine Gun" || gunName != "Tesla" || gunName != "MiniGun") {
            metci.text = "AMMO: " + myGunClass.BulletsInClip.ToString() +" / " + myGunClass.BulletsMax.ToString();
            
        }
        else {
            metci.text = "1";
        }
        snaga.text = "DAMAGE: " + myGunClass.Damage.ToString();

        //dodaci za upgrade expa
        if(gunExperienceMax == null)
            gunExperienceMax = this.transform.FindChild("slXPBarMax").GetComponent<Slider>();
        Vector3 xpValuePerLevel = GetStepForGun(myGunClass);
        gunExperience.minValue = xpValuePerLevel.x;
        gunExperience.maxValue = xpValuePerLevel.y;
        gunExperience.value = myGunClass.Experience;
        if(gunExperience.value > xpValuePerLevel.z) {
            gunExperienceMax.gameObject.SetActive(true);
        }
        else {
            gunExperienceMax.gameObject.SetActive(false);
        }

        gunExpLabel.text = "XP: " + Mathf.RoundToInt(myGunClass.Experience) + " / " + Mathf.RoundToInt(xpValuePerLevel.z);
        //dodaci za upgrade expa
         
        sldUpgrades.minValue = 0;
        if (Helpers.DataCont.stepLists.Count == 0) {
            Helpers.DataCont.SetAchivments();
        }
        sldUpgrades.maxValue = MaxGunLevel;
        sldUpgrades.value = myGunClass.GunLevel;

        // Once the bought level is the maximum, the price and boost button are hidden and the
        // button is locked with the text Max!.
        if(currentLevel == MaxGunLevel) {
            cena.gameObject.SetActive(false);
            btnBoost.gameObject.SetActive(false);
            btnBuyText.text = "Max!";
            this.btnBuy.enabled = false;
            btnBuy.gameObject.SetActive(true);
            gunExpLabel.gameObject.SetActive(false);
        }
        lblLevel.text = "Level:  " + myGunClass.GunLevel;

        // Always passed buying = true, so the message reads as a purchase at level 0 and as an
        // update to the given level otherwise.
        NotificationSceneDependant(currentLevel, true);
        
        Debug.Log("Usao u onActivatedGun " + GunName);
		// Only a GameManager scene gets ShowBullets(string), called with the gun's NameStatic;
		// data is saved to PlayerPrefs after every activation.
		if (managerRef.GetType () == typeof(GameManager)) {
			managerRef.GetType().GetMethod("ShowBullets", new Type[]{typeof(string)}).Invoke(managerRef, new string[] { myGunClass.NameStatic });
		}
		Helpers.DataCont.SaveGunDataToPlayerPrefs();
        
        
    }

    /// <summary>
    /// Both scene branches send the same texts through the manager's GlobalNotification, found by
    /// name via reflection and called with a message and a bool. The bool is true for purchase or
    /// update messages and false for the not-enough-experience message. GetMethod by name alone
    /// throws AmbiguousMatchException if the manager type overloads that name.
    /// </summary>
    void NotificationSceneDependant(int lvl, bool buying) {

        if (Application.loadedLevel == 0) {
            if (buying) {
                if (lvl == 0) {
                    managerRef.GetType().GetMethod("GlobalNotification").Invoke(managerRef, new object[] { "You have purchased " + myGunClass.Name, true });
                }
                else {
                    managerRef.GetType().GetMethod("GlobalNotification").Invoke(managerRef, new object[] { "You have updated " + myGunClass.Name + " to level " + lvl + " ", true});
                }
            } else {
                managerRef.GetType().GetMethod("GlobalNotification").Invoke(managerRef, new object[] { "Not enough experience on " + myGunClass.Name, false});
            }
        } else {
            if (buying) {
                if (lvl == 0) {
                    managerRef.GetType().GetMethod("GlobalNotification").Invoke(managerRef, new object[] { "You have purchased " + myGunClass.Name, true});
                }
                else {
                    managerRef.GetType().GetMethod("GlobalNotification").Invoke(managerRef, new object[] { "You have updated " + myGunClass.Name + " to level " + lvl + " ", true});
                }
            } else {
                managerRef.GetType().GetMethod("GlobalNotification").Invoke(managerRef, new object[] { "Not enough experience on " + myGunClass.Name, false});

            }
        }
    }

    /// <summary>
    /// A card with an empty name does nothing. Locked guns go straight to purchase; unlocked guns
    /// need XP for the next level, otherwise the not-enough-experience notice is shown.
    /// </summary>
    void OnClick () {
        if (!string.IsNullOrEmpty(GunName)) {
            if (!myGunClass.Unlocked) {
                this.clickGun();
            }
            else {
                if(HasEnoughExperienceToUpgrade()){
                    this.clickGun();
                }
                else {
                    NotificationSceneDependant(myGunClass.GunLevel, false);
                }
            }
        }
    }
    
    /// <summary>
    /// Forwards to the first Shop found in the scene and does nothing when there is none.
    /// </summary>
    public void clickGun () {
        Shop b = FindObjectsOfType(typeof(Shop)).FirstOrDefault() as Shop;
        if (b != null) {
            b.ActivatedGun(gunID);
        }
    }

    public void clickBoost () {
        // The 50% in the text corresponds to the 1.5 multiplier AddExpirience applies while
        // BoostActive is set; the real length comes from Constants.GUN_BOOST_DURATION hours.
        lblBoost.text = "Do you want to activate 50% experience boost for " + GunName + " that would last 3 days? \n <color=yellow>Price: " + myGunClass.BoostCost + " </color>";
        pnlBoost.gameObject.SetActive(true);
    }

    public void clickBoostYes () {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Weapons:Boost:boost yes");
        // Stopping by name before starting keeps a single boost coroutine running; the string form
        // of StopCoroutine only stops coroutines started with the string form, which is used here.
        StopCoroutine("BoostGunAfterTimeDate");
        StartCoroutine("BoostGunAfterTimeDate");
    }
    
    /// <summary>
    /// Applies a boost only when none is active. The Shop must accept it, then the manager is told
    /// by reflection, the current time is fetched, and the end time is stored. After that the
    /// countdown starts, data is saved locally and sent on, and the card is redrawn.
    /// </summary>
    IEnumerator BoostGunAfterTimeDate()
    {
        if (!myGunClass.BoostActive) {
            Shop result = FindObjectsOfType(typeof(Shop)).FirstOrDefault() as Shop;
            if(result != null)
            {
                // If the shop refuses the boost nothing changes and the confirmation panel stays
                // open.
                if (result.BoostActivatedGun(myGunClass)) {
                    managerRef.GetType().GetMethod("SetBoosterActivated").Invoke(managerRef, new object[] { myGunClass.ID, true} );
                    //dodano zbog mogucnosti kupovine u inGame custom shopu
                    if(Application.loadedLevel != 0)
                        managerRef.GetType().GetMethod("RefreshQuickBarSlots").Invoke(managerRef, null);
                
                    // Waits for DfManager.GetTimeDate to finish before reading timeAndDateNow from
                    // PlayerPrefs.
                    yield return StartCoroutine(dfManager.GetTimeDate(true));
                    
                    pnlBoost.gameObject.SetActive(false);
                    btnBoost.gameObject.SetActive(false);
                    
                    string currentTime = PlayerPrefs.GetString("timeAndDateNow");
                    DateTime dateTimeNow = Helpers.GetTimeFromString(currentTime);
                            
                    myGunClass.BoostActive = true;
                    // The end time is stored as DateTime.ToString() text and parsed back by
                    // Convert.ToDateTime in GunIsInBooster; both use the current culture.
                    myGunClass.boostEndTime = dateTimeNow.AddHours(Constants.GUN_BOOST_DURATION).ToString();
                    GunIsInBooster (dateTimeNow);
                
                    // With MORE_CHARACTERS set, weapons are saved per character instead of in the
                    // shared gun data.
                    if(!Constants.MORE_CHARACTERS)
                    {
                        Helpers.DataCont.SaveGunDataToPlayerPrefs();
                    }
                    else
                    {
                        Helpers.DataCont.SaveCharacterSpecificWeapons();
                    }
                    
                    AutorizationController autorizationCtrl = FindObjectOfType<AutorizationController>();
                    if(autorizationCtrl)
                        autorizationCtrl.SendGunData(myGunClass, true);

                    // Reloads this gun from GunDefinition and rebuilds the card through AwakeCall.
                    RefreshMyValues();
                }
            }
        }
        else
        {
            btnBoost.gameObject.SetActive(false);
            pnlBoost.gameObject.SetActive(false);
        }
    }
    

    /// <summary>
    /// Pushes the current gun data to the AutorizationController when one exists in the scene.
    /// </summary>
    public void SendToServer() {
        AutorizationController autorizationCtrl = FindObjectOfType<AutorizationController>();
        if(autorizationCtrl)
            autorizationCtrl.SendGunData(myGunClass, true);
    }

    public void clickBoostNo () {
        pnlBoost.gameObject.SetActive(false);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Weapons:Boost:boost no");
    }

    /// <summary>
    /// Looks the gun up by gunID, throws InvalidCastException when it is not found, and otherwise
    /// runs the same path as a shop event.
    /// </summary>
    void ActivateGun () {
        GunClass g = GunDefinition.FindMyByID(gunID);
        if (g == null)
            throw new InvalidCastException();
        this.onActivatedGun(g);
    }
    /// <summary>
    /// Spawns the gun model from Resources at modelParent's position and rotation, scales it to 0.8
    /// and parents it to modelParent. The root, each MeshRenderer object and each of their direct
    /// children are put on layer 8. The model is left inactive.
    /// </summary>
    public void FillDataFromGunClass(GunClass gunClass) {
        gunPrefab = (GameObject)Instantiate(Resources.Load(gunClass.PathToPrefab, typeof(GameObject)), modelParent.transform.position, modelParent.rotation);

        gunPrefab.transform.localScale = new Vector3(.8f, .8f, .8f);
        gunPrefab.transform.parent = modelParent;

        gunPrefab.layer = 8;
        MeshRenderer[] childRenderers = gunPrefab.transform.GetComponentsInChildren<MeshRenderer>();
        foreach(MeshRenderer rend in childRenderers)
        {
            rend.gameObject.layer = 8;
            for(int i = 0, length = rend.transform.childCount; i < length; i++)
            {
                rend.transform.GetChild(i).gameObject.layer = 8;
            }
        }

        gunPrefab.SetActive(false);
    }

    public void SetGunPrefabOnOff(bool onOff)
    {
    }

    void SetColorsForLabel (TextMeshProUGUI lbl) {
        if (lbl == null) return;
    }

    /// <summary>
    /// Gives the button's first child label btnLblColor with alpha forced to 1; the button must
    /// have at least one child.
    /// </summary>
    void SetColorsForButton (Button btn) {
        TextMeshProUGUI text = btn.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        if (text == null) return;
        text.color = Helpers.DataCont.btnLblColor;
        if(text.color.a < 1.0f)
            text.color = new Color(Helpers.DataCont.btnLblColor.r, Helpers.DataCont.btnLblColor.g, Helpers.DataCont.btnLblColor.b, 1.0f);
    }

    /// <summary>
    /// Returns the next level index, or -1 at the last one; with 3 levels, GunLevel 2 returns -1.
    /// </summary>
    public int GetNextGunLevel () {
        if (this.myGunClass.GunLevel + 1 < this.myGunClass.gunLevels.Count) {
            return this.myGunClass.GunLevel + 1;
        }
        return -1;
    }
    /// <summary>
    /// Compares XP against txpSteps indexed by level: XP must reach txpSteps[GunLevel + 1]. With
    /// txpSteps [0,100,300], GunLevel 0 and XP 150 it returns true. If txpSteps has fewer entries
    /// than gunLevels, it logs an error and returns false.
    /// </summary>
    public bool HasEnoughExperienceToUpgrade() {
        List<int> xpSteps = Helpers.DataCont.txpSteps;
        if(xpSteps.Count >= myGunClass.gunLevels.Count) {
            if(GetNextGunLevel() != -1 && myGunClass.Experience >= xpSteps[myGunClass.GunLevel + 1]) {
                return true;
            }
        }
        else {
            Debug.LogError("ne valja broj exp stepova i ukupan broj gunlevela");
        }

        return false;
    }

    /// <summary>
    /// Without chests, any gun below its last level can upgrade. With chests, a level is derived
    /// from XP as the first j where steps[j] &lt;= XP &lt;= steps[j + 1], and the upgrade needs
    /// that level to exceed GunLevel. Bounds are inclusive, so with steps [0,100,300,600] an XP of
    /// exactly 100 yields level 0, while 350 yields level 2.
    /// </summary>
    public bool CheckIfCanUpgradeGun(GunClass gun) {
        if(Helpers.DataCont.stepLists.Count == 0) {
            Helpers.DataCont.SetAchivments();
        }
        //provjera iskustva - da li ima dovoljno iskustva za sledeci level van i levela unutar chesta
        int gunLevelFromXp = 0;
        List<int> chestsXpSteps = Helpers.DataCont.stepLists[6];
        if (Helpers.DataCont.useChest) {
            for (int j = 0; j < chestsXpSteps.Count; j++) {
                if(j + 1 < chestsXpSteps.Count) {
                    if(gun.Experience >= chestsXpSteps[j] && gun.Experience <= chestsXpSteps[j + 1]) {
                        gunLevelFromXp = j; // ovo j je gunLevel koji bi gun trebao imati na osnovu svojeg expa
                        break;// nasli smo level lvl odo iskustva, a mi zelimo levelUp gun pa izlazimo iz petlje da ne bi nasli i sve vece od nase pozicije
                    }
                    else if(gun.Experience == chestsXpSteps[chestsXpSteps.Count-1] && gun.GunLevel < gun.gunLevels.Count-1) {
                        return true;
                    }
                }
            }
        }
        else {
            if (gun.GunLevel < gun.gunLevels.Count - 1)
                return true;
            return false;
        }

        if(gun.ID == 14) {
            Debug.Log("stophere");
        }

        if(Helpers.DataCont.useChest) {
            if (gun.GunLevel < gun.gunLevels.Count - 1 && gunLevelFromXp > gun.GunLevel)
                return true;
            return false;
        }
        else {
            if (gun.GunLevel < gun.gunLevels.Count - 1)
                return true;
            return false;
        }
    }

     /// <summary>
     /// Sorts the shared stepLists[6] in place, then takes the last i with steps[i] &lt;= XP &lt;
     /// steps[i + 1]; index stays 0 when no band matches. With steps [0,100,300,600], XP 150 and
     /// GunLevel 1 it returns (100, 300, 300). Near the end of the list, both range values collapse
     /// to steps[index].
     /// </summary>
     Vector3 GetStepForGun (GunClass gun) {
        int index = 0;
        int targetLevel = gun.GunLevel;
        List<int> steps = Helpers.DataCont.stepLists[6];
        steps.Sort();
        for (int i = 0; i < steps.Count; i++) {
            if(i + 1 < steps.Count) {
                if(gun.Experience >= steps[i] && gun.Experience < steps[i + 1]) {
                    index = i;
                }
            }
        }

        if(index + 1 < steps.Count && targetLevel + 1 < steps.Count) {
            return new Vector3(steps[index], steps[index + 1], steps[targetLevel + 1]);
        }
        else {
            return new Vector3(steps[index], steps[index], steps[targetLevel]);
        }
    }

     /// <summary>
     /// Same band search as GetStepForGun, returning the band index as the level; it refills the
     /// step lists with SetAchivments on every call.
     /// </summary>
     int GetLevelForGun (GunClass gun) {
        Helpers.DataCont.SetAchivments();
        int index = 0;
        List<int> steps = Helpers.DataCont.stepLists[6];
        steps.Sort();
        for (int i = 0; i < steps.Count; i++) {
            if(i + 1 < steps.Count && gun.Experience >= steps[i] && gun.Experience < steps[i + 1]) {
                index = i;
            }
        }
        return index; //ovo je level
    }
    //dodaci za upgrade expa - ove funkcije kao i slajderi
    public void AddExpirience(int xpValue) {
        if(myGunClass.BoostActive) {
            xpValue = (int)(xpValue * 1.5);
        }

        List<int> steps = Helpers.DataCont.stepLists[6];
        
        myGunClass.Experience = myGunClass.Experience + xpValue;
        myGunClass.Experience = Mathf.Clamp(myGunClass.Experience, 0, steps[myGunClass.gunLevels.Count - 1]);
        Debug.Log("gun exp is: " + myGunClass.Experience);
        GunDefinition.FindMyByID(myGunClass.ID).Experience = myGunClass.Experience;
        Helpers.DataCont.SaveGunDataToPlayerPrefs();
        UpdateExpBar();
    }

    /// <summary>
    /// Repeats the XP bar drawing from AwakeCall and also shows the upgrade button only when the
    /// next level's XP threshold is met.
    /// </summary>
    public void UpdateExpBar() {
        //dodaci za upgrade expa
        if(gunExperienceMax == null)
            gunExperienceMax = this.transform.FindChild("slXPBarMax").GetComponent<Slider>();
        Vector3 xpValuePerLevel = GetStepForGun(myGunClass);
        gunExperience.minValue = xpValuePerLevel.x;
        gunExperience.maxValue = xpValuePerLevel.y;
        gunExperience.value = myGunClass.Experience;
        if(gunExperience.value > xpValuePerLevel.z) {
            gunExperienceMax.gameObject.SetActive(true);
        }
        else {
            gunExperienceMax.gameObject.SetActive(false);
        }

        gunExpLabel.text = "XP: " + Mathf.RoundToInt(myGunClass.Experience) + " / " + Mathf.RoundToInt(xpValuePerLevel.z);
        if(HasEnoughExperienceToUpgrade()) {
            btnBuy.gameObject.SetActive(true);
        }
        else {
            btnBuy.gameObject.SetActive(false);
        }
    }
    //dodaci za upgrade expa ova linija iznad

    public void GunIsInBooster (DateTime timeNow) {
        if (!myGunClass.BoostActive) {
            return;
        }
        DateTime _timeEnd;
        try
        {
            _timeEnd = Convert.ToDateTime(myGunClass.boostEndTime);
        }
        catch (Exception)
        {
            Debug.Log("myGunClass " + myGunClass.Name + " myGunClass.boostEndTime " + myGunClass.boostEndTime );
            throw;
        }
        
        float totalSecondsLeft = (float)_timeEnd.Subtract(timeNow).TotalSeconds;
        
        if (totalSecondsLeft <= 0)
        {
            timerRunning = false;
            myGunClass.BoostActive = false;
            
            lblTimer.gameObject.SetActive(false);
            btnBoost.gameObject.SetActive(true);
            pnlBoost.gameObject.SetActive(false);

            if(!Constants.MORE_CHARACTERS)
            {
                Helpers.DataCont.SaveGunDataToPlayerPrefs();
            }
            else
            {
                Helpers.DataCont.SaveCharacterSpecificWeapons();
            }
        } 
        else 
        {
            timerRunning = true;
            LevelTimer = totalSecondsLeft;
            lblTimer.gameObject.SetActive(true);
            btnBoost.gameObject.SetActive(false);
            pnlBoost.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only runs in scene 0, where dfManager is looked up; it fetches the current time, then lets
    /// GunIsInBooster resume or clear the boost.
    /// </summary>
    IEnumerator CCheckForBoostTimer()
    {
        if (Application.loadedLevel != 0)
		{
			yield break;
		}
		yield return StartCoroutine(dfManager.GetTimeDate(true));
		DateTime dateTimeNow = Helpers.GetTimeFromString(PlayerPrefs.GetString("timeAndDateNow"));

        GunIsInBooster(dateTimeNow);
    }

    /// <summary>
    /// Started by name so the matching StopCoroutine call can cancel an earlier check first.
    /// </summary>
    void CheckForBoostACtiveTimer()
    {
        if (myGunClass.BoostActive)
        {
            StopCoroutine("CCheckForBoostTimer");
            StartCoroutine("CCheckForBoostTimer");
        }
    }
    
    /// <summary>
    /// Counts the boost down by frame time and, on reaching zero, clears it and saves the same way
    /// GunIsInBooster does.
    /// </summary>
    void Update ()
    {
        if (timerRunning)
        {
            LevelTimer -= Time.deltaTime;
            if (LevelTimer <= 0)
            {
                timerRunning = false;
                myGunClass.BoostActive = false;
                
                lblTimer.gameObject.SetActive(false);
                btnBoost.gameObject.SetActive(true);

                if(!Constants.MORE_CHARACTERS)
                {
                    Helpers.DataCont.SaveGunDataToPlayerPrefs();
                }
                else
                {
                    Helpers.DataCont.SaveCharacterSpecificWeapons();
                }
            }
        }
    }
    
    
    /// <summary>
    /// Takes the last matching entry in GunDefinition.allMyGuns as the fresh data. With a DfManager
    /// it unsubscribes from that manager's shop, and AwakeCall subscribes again to the Shop it
    /// finds.
    /// </summary>
    public void RefreshMyValues () {

        GunClass mGunClass = null;

        for (int i = 0; i < GunDefinition.allMyGuns.Count; i++) {
            if (GunDefinition.allMyGuns[i].ID == this.myGunClass.ID) {
                mGunClass = GunDefinition.allMyGuns[i] as GunClass;
            }
        }

        if (managerRef == null)
            managerRef = (Component) FindObjectOfType(Type.GetType("DfManager"));
        if(managerRef.GetType() == typeof(DfManager))
        {
            DfManager df = (DfManager) managerRef;
            Shop s  = df.GetShop();
            s.WeaponActivated -= onActivatedGun;
            UnityEngine.Debug.LogError("***Skidam sa eventa " + gunName + " id: " + gunID);
        }
        AwakeCall(mGunClass);
    }

    /// <summary>
    /// Each path must name an existing child; transform.Find returns null otherwise, and the
    /// chained GetComponent call then throws.
    /// </summary>
    void RefreshReferences()
    {
        lblTimer = transform.Find("txtBoostTime").GetComponent<TextMeshProUGUI>();
        cena = transform.Find("lblPrice").GetComponent<TextMeshProUGUI>();
        lblName = transform.Find("lblName").GetComponent<TextMeshProUGUI>();
        lblDesc = transform.Find("lblDesc").GetComponent<TextMeshProUGUI>();
        firerate = transform.Find("pnlFireRate/lblFirerate").GetComponent<TextMeshProUGUI>();
        metci = transform.Find("pnlBullets/lblBullets").GetComponent<TextMeshProUGUI>();
        snaga = transform.Find("pnlDamage/lblDamage").GetComponent<TextMeshProUGUI>();
        sldUpgrades = transform.Find("spnlUpgrades").GetComponent<Slider>();
        btnBuy = transform.Find("btnBuy").GetComponent<Button>();
        btnBuyText = btnBuy.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        btnBoost = transform.Find("btnBoost").GetComponent<Button>();

        gunExperience = transform.Find("pnlExperience/slExperience").GetComponent<Slider>();
        gunExperienceMax = transform.Find("pnlExperience/slExperienceMax").GetComponent<Slider>();
        gunExpLabel = transform.Find("pnlExperience/lblExperience").GetComponent<TextMeshProUGUI>();
        lblLevel = transform.Find("lblLevel").GetComponent<TextMeshProUGUI>();
        pnlBoost = transform.Find("pnlBoost");
        btnYes = pnlBoost.transform.Find("btnYes").GetComponent<Button>();
        btnNo = pnlBoost.transform.Find("btnNo").GetComponent<Button>();
        lblBoost = pnlBoost.transform.Find("lblDescription").GetComponent<TextMeshProUGUI>();
        modelParent = transform.Find("modelParent");
    }
}

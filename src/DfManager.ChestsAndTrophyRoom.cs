/*
 * Runs the menu-side features of DfManager: chest reward rolls, the trophy room, pooled
 * achievement and trophy items, coin labels, the early chest opening prompt and the master
 * notification panels. A chest opening starts in GivePrize, which sets maxGifts and rolls the
 * first gift, and each NextPrize call advances the shared nowGift counter until the prize panel
 * closes. Trophy counts are read from PlayerPrefs into the shared trophy dictionary. GetTrophyData
 * and SetTrophyRoomInfo then render each caught monster through its own camera into a
 * RenderTexture shown on a RawImage. Screens are switched by toggling panel GameObjects, and
 * ClickCounter is counted up on navigation when useAnnoyingAds is on.
 */
using System;
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Events;
using TMPro;
using GameAnalyticsSDK;

/// <summary>
/// Glavna klasa za rad sa UI sistemom, sadrzi funkcionalnost za navigaciju kroz glavni ekran kao I funkcionalnost
/// za author alata. Pomocu ove klase se dohvataju tuudje I vlastite reference. Od svih klasa ovo je najveca, nije 
/// pametno meniti
/// </summary>
public partial class DfManager : MonoBehaviour
{
    //simple wrapper for gameobject instantiation
    public GameObject InstantiateRef(Transform trans, GameObject resource)
    {
        // Assigning transform.parent keeps the world position, rotation and scale, so the new
        // object's local values are recomputed relative to trans rather than copied from the
        // prefab.
        GameObject newResource = Instantiate(resource);
        newResource.transform.parent = trans;

        return newResource;
    }

    //generic change for rectransform size
    public void ChangeRectSize(RectTransform rect, float width, float height)
    {
        // Gives the rect an absolute width and height whatever its anchor setup, and passing -1
        // for either dimension keeps that dimension as it is.
        Vector2 sizeDelta = new Vector2();

        Vector2 oldAncorMin = rect.anchorMin;
        Vector2 oldAncorMax = rect.anchorMax;

        // Collapsing both anchors to the parent's top-left point makes sizeDelta mean the rect's
        // real width and height rather than an offset from stretched anchors.
        rect.anchorMin = new Vector2(0, 1);
        rect.anchorMax = new Vector2(0, 1);

        // Example: ChangeRectSize(rect, 200, -1) sets the width to 200 and copies the current
        // sizeDelta.y, so the height does not change.
        if (width == -1)
            sizeDelta.x = rect.sizeDelta.x;
        else
            sizeDelta.x = width;

        if (height == -1)
            sizeDelta.y = rect.sizeDelta.y;
        else
            sizeDelta.y = height;

        rect.sizeDelta = sizeDelta;

        // The original anchors are put back afterwards, so callers see only the size change and
        // keep their layout behaviour.
        rect.anchorMin = oldAncorMin;
        rect.anchorMax = oldAncorMax;
    }

    /// <summary>
    /// Reads the size with the same temporary top-left anchor trick as ChangeRectSize, and restores
    /// the anchors before returning.
    /// </summary>
    private Vector2 GetRectSize(RectTransform rect)
    {
        Vector2 sizeToReturn;

        Vector2 oldAncorMin = rect.anchorMin;
        Vector2 oldAncorMax = rect.anchorMax;

        rect.anchorMin = new Vector2(0, 1);
        rect.anchorMax = new Vector2(0, 1);

        sizeToReturn = rect.sizeDelta;

        rect.anchorMin = oldAncorMin;
        rect.anchorMax = oldAncorMax;

        return sizeToReturn;
    }

    //generic change for rectransform position
    public void ChangeRectPosition(RectTransform rect, float x, float y)
    {
        // Only this setter guards against a null rect; ChangeRectSize and GetRectSize use the rect
        // directly.
        if (rect == null)
            return;

        Vector2 pos = new Vector2();

        Vector2 oldAncorMin = rect.anchorMin;
        Vector2 oldAncorMax = rect.anchorMax;

        // With anchors at the parent's top-left, anchoredPosition is the pivot's offset from that
        // corner. For example, (10, -20) places the pivot 10 units right of it and 20 units down.
        rect.anchorMin = new Vector2(0, 1);
        rect.anchorMax = new Vector2(0, 1);

        // As with the size setter, -1 on either axis keeps the current coordinate on that axis.
        if (x == -1)
            pos.x = rect.anchoredPosition.x;
        else
            pos.x = x;

        if (y == -1)
            pos.y = rect.anchoredPosition.y;
        else
            pos.y = y;

        rect.anchoredPosition = pos;

        rect.anchorMin = oldAncorMin;
        rect.anchorMax = oldAncorMax;

    }

    #region achivm
    //instantiira 10 prefabs za achivm unapred
    private void PoolAchivementPrefabs()
    {
        // Replaces any existing list with a fresh one holding ten inactive instances under
        // spnlAchivements, so GetFreeAchivementPrefab usually finds one without instantiating.
        achivementsPool = new List<GameObject>();

        for (int i = 0; i < 10; i++)
        {
            GameObject newAchiv = Instantiate(AchivementPrefab);
            newAchiv.transform.parent = spnlAchivements.transform;
            newAchiv.SetActive(false);

            achivementsPool.Add(newAchiv);
        }
    }

    /// <summary>
    /// Returns the first pooled entry that is not null and not active in the hierarchy. It
    /// activates that entry before returning, so a second call picks a different entry.
    /// </summary>
    private GameObject GetFreeAchivementPrefab()
    {
        GameObject achivToReturn = null;

        for (int i = 0; i < achivementsPool.Count; i++)
        {
            if (achivementsPool[i] != null && !achivementsPool[i].activeInHierarchy)
            {
                achivToReturn = achivementsPool[i];
                break;
            }
        }

        // When every pooled item is in use, the pool grows by one instance, so a call never
        // returns null.
        if (achivToReturn == null)
        {
            GameObject newAchiv = Instantiate(AchivementPrefab);
            newAchiv.transform.parent = spnlAchivements.transform;
            newAchiv.SetActive(false);

            achivementsPool.Add(newAchiv);

            achivToReturn = newAchiv;
        }

        // The scale is reset because reparenting under a scaled UI panel can leave a localScale
        // other than one.
        achivToReturn.transform.localScale = Vector2.one;
        achivToReturn.SetActive(true);

        return achivToReturn;
    }

    //daje poklone iz chest-a: nadogradnje za oruzija I novce
    private void ChestGifts()
    {
        // maxGifts tells the chest kinds apart (2 for the silver or small chest, 3 for the big
        // one). nowGift is the zero-based index of the gift being rolled, and a call with nowGift
        // equal to maxGifts matches no branch and gives nothing.
        if (maxGifts == 2)
        {
            //mali chest
            if (nowGift == 0)
            {
                // The float Random.Range includes both ends, so values from 0 to 90 (about 90
                // percent) give weapon experience and the rest give a weapon boost.
                float num1 = UnityEngine.Random.Range(0, 100f);

                if (num1 <= 90)
                {
                    //get random exp gun
                    GetRandomGunExp();
                }
                else
                {
                    //get random boost gun
                    GetRandomGunBoost();
                }
            }
            else if (nowGift < maxGifts)
            {
                // The second small-chest gift is always coins: rolls up to 70 call
                // GetRandomCoins(true) and higher rolls call GetRandomCoins(false).
                float num1 = UnityEngine.Random.Range(0, 100f);

                if (num1 <= 70)
                {
                    //get coins
                    GetRandomCoins(true);
                }
                else
                {
                    //get coins
                    GetRandomCoins(false);
                }
            }
        }
        else
        {
            //veliki chest
            //1. gun
            if (nowGift == 0)
            {
                // The first big-chest gift is always a weapon reward, with a roll of 75 or less
                // giving experience and anything above giving a boost.
                float num1 = UnityEngine.Random.Range(0, 100f);

                if (num1 <= 75)
                {
                    //get random exp gun
                    GetRandomGunExp();
                }
                else
                {
                    //get random boost gun
                    GetRandomGunBoost();
                }
            }
            //2. gun ili novac
            else if (nowGift == 1)
            {
                // The thresholds chain: a roll of 50 gives experience, 80 gives a boost, and 99
                // falls through to GetRandomCoins(false).
                float num1 = UnityEngine.Random.Range(0, 100f);

                if (num1 <= 60)
                {
                    //get random exp gun
                    GetRandomGunExp();
                }
                else if (num1 <= 98)
                {
                    //get random boost gun
                    GetRandomGunBoost();
                }
                else
                {
                    //get coins
                    GetRandomCoins(false);
                }
            }
            else if (nowGift < maxGifts)
            {
                // Both branches call GetRandomCoins(false), so the third big-chest gift is the
                // same whatever the roll.
                float num1 = UnityEngine.Random.Range(0, 100f);

                if (num1 <= 98)
                {
                    //get coins
                    GetRandomCoins(false);
                }
                else
                {
                    //get coins
                    GetRandomCoins(false);
                }
            }
        }
    }

    //daje random nadogradnje za neko od oruzja
    public void GetRandomGunExp()
    {
        prizeCard.GetRandomGunExpCard();
    }

    //gets one random gun that is not already boosted
    public void GetRandomGunBoost()
    {
        // Only weapons whose BoostActive flag is false are candidates, so a weapon is never picked
        // for a boost it already has.
        List<Gun> guns = scrollerGuns.GetGunCildren();
        List<Gun> tempList = new List<Gun>();

        for (int i = 0; i < guns.Count; i++)
        {
            //gun is not already boosted
            if (!guns[i].myGunClass.BoostActive)
                tempList.Add(guns[i]);
        }

        GunClass gunToReturn;

        if (tempList.Count > 0)
        {
            // The integer Random.Range excludes its upper bound, so the index stays inside
            // tempList. For example, with 3 candidates it is 0, 1 or 2.
            int randomGunIndex = UnityEngine.Random.Range(0, tempList.Count);

            gunToReturn = tempList[randomGunIndex].myGunClass;
        }
        else
            gunToReturn = null;

        // If every weapon is already boosted, the player gets GetRandomCoins(true) instead of a
        // boost card.
        if (gunToReturn != null)
        {
            prizeCard.GetRandomGunBoostCard(gunToReturn);

            // The boosted weapon is reported only when an autorizationController is assigned, and
            // the prize card is shown either way.
            if (autorizationController != null)
                autorizationController.SendGunData(gunToReturn, true);
        }
        else
        {
            //alteranativni poklon je da se da random kolicina novca
            GetRandomCoins(true);
        }
    }

    //daje random kolicinu novca
    public void GetRandomCoins(bool low)
    {
        prizeCard.GetRandomCoinCard(low);
    }

    //daje unlock za jedno od oruzja u igri koje je trenutno zakljucano
    public void UnlockGun()
    {
        prizeCard.GetUnlockGun();
    }

    //daje jednu od mapa koja jos uvjek nije otkljucana kao poklon, inace novac
    public void UnlockMap()
    {
        // If GetMapToBeUnlocked returns a map, it is unlocked and saved through BuyMapFromCard
        // before its prize card is shown. A null result gives GetRandomCoins(false) instead.
        Map newMapUnlocked = Helpers.DataCont.GetMapToBeUnlocked();
        if (newMapUnlocked != null)
        {
            BuyMapFromCard(newMapUnlocked);
            prizeCard.GetUnlockMap(newMapUnlocked);
        }
        else
            GetRandomCoins(false);
    }
    #endregion
    #region chest

    //prikazuje obavestenje da otvaranje chesta pre vremena kosta
    public void OpenChestBeforeTime()
    {
        GlobalNotification("Opening the chest before time runs out costs!", true);
    }

    //postavlja broj poklona za mali ili veliki chest I daje prvi poklon
    public void GivePrize(bool silverChest)
    {
        // Sets how many gifts this opening yields, logs a GameAnalytics design event for the chest
        // kind and rolls the first gift right away. It relies on nowGift already being 0, which
        // NextPrize restores when it closes the panel.
        if (silverChest)
        {
            maxGifts = 2;
            //analytics
            GameAnalytics.NewDesignEvent("Player:Open Small Chest");
        }
        else
        {
            maxGifts = 3;
            //analytics
            GameAnalytics.NewDesignEvent("Player:Open Big Chest");
        }
        // The first gift is rolled before the panel is shown, so its card is already in place when
        // pnlChestPrize becomes visible.
        ChestGifts();
        pnlChestPrize.SetActive(true);
    }

    //daje sledeci poklon, a posle poslednjeg zatvara chest
    public void NextPrize()
    {
        // Trace for a small chest: GivePrize rolls gift 0, the first NextPrize moves to 1 and
        // rolls gift 1, and the second moves to 2, rolls nothing and resets nowGift and hides the
        // panel. A big chest takes one more call.
        nowGift++;
        ChestGifts();
        if (nowGift >= maxGifts)
        {
            nowGift = 0;
            pnlChestPrize.SetActive(false);
        }
    }

    //otkljucava mapu ukoliko je to neophodno
    public void BuyMapFromCard(Map newMapUnlocked)
    {
        // tableNumber is treated as a one-based position, which is why every lookup into
        // mapsForGame subtracts one.
        tableNumber = Helpers.DataCont.GetMapPosFromAllMapsForGame(newMapUnlocked);
        if (!Helpers.DataCont.allMapsForGame.mapsForGame[tableNumber - 1].Unlocked)
        {
            Helpers.DataCont.allMapsForGame.mapsForGame[tableNumber - 1].Unlocked = true;
            // The lock overlays are found by the map's Name under both the normal and the survival
            // coverflow, so the child objects must be named after the maps.
            coverflowMaps.transform.FindChild(newMapUnlocked.Name).FindChild("pnlLocked").gameObject.SetActive(false);
            coverflowMapsSurvival.transform.FindChild(newMapUnlocked.Name).FindChild("pnlLocked").gameObject.SetActive(false);
        }

        // The map data is saved even when the map was already unlocked.
        Helpers.DataCont.SaveMapDataToPlayerPrefs(newMapUnlocked.Name);
    }

    //prebacuje se iz glavnog menija u trophy room
    public void TrophyRoomFromMain()
    {
        // The click is counted only when useAnnoyingAds is set, and the same guard is used on the
        // other navigation handlers here.
        if (Helpers.DataCont.useAnnoyingAds)
            ClickCounter++;

        cm.Play();

        pnlMain.SetActive(false);
        pnlTrophyRoom.SetActive(true);
        backgroundFront.SetActive(false);
    }

    //prebacuje se iz trophy room-a nazad u glavni meni
    public void MainFromTrophyRoom()
    {
        if (Helpers.DataCont.useAnnoyingAds)
            ClickCounter++;

        cm.Play();

        pnlTrophyRoom.SetActive(false);
        pnlMain.SetActive(true);
        backgroundFront.SetActive(true);
        // backgroundFront is switched on and then off again when the current game type defines no
        // BackgroundFront, so it stays visible only for game types that have one.
        if (Helpers.DataCont.gameType.BackgroundFront == null)
            backgroundFront.SetActive(false);
    }

    //kupi sve ulovljene monstrume I setuj ih kao trofeje
    private void GetTrophyData()
    {
        // Builds trophy slots from placeForTrophy for each caught monster, but only when the
        // trophy dictionary holds more entries than the charse array filled on an earlier run.
        Characters allMonsters = (Characters)Resources.Load("charactersData");

        DeserializeTrophyData();

        if (charse.Length < trophy.Count)
        {
            CharacterData[] monstersToSet = new CharacterData[trophy.Count];
            int[] numsCaughtOfEachMonster = new int[trophy.Count];
            // charse points to the same array that is filled below, so once the loop ends it holds
            // the loaded monsters.
            charse = monstersToSet;

            int counter = 0;

            // Keys are monster IDs and values are catch counts. Slots are filled in the
            // dictionary's enumeration order, and the two arrays stay aligned by the shared
            // counter.
            foreach (KeyValuePair<int, int> item in trophy)
            {
                monstersToSet[counter] = allMonsters.GetMonsterForID(item.Key);
                numsCaughtOfEachMonster[counter] = item.Value;

                counter++;
            }

            for (int i = 0; i < monstersToSet.Length; i++)
            {
                // 1) uzmi jedno slobodno mesto za trofej

                Transform instantiatedTrophy = placeForTrophy.Where(g => g.gameObject.activeInHierarchy == false).FirstOrDefault();

                // The slot is the first inactive entry of placeForTrophy, and activating it below
                // takes it out of the free set for the next monster.
                instantiatedTrophy.gameObject.AddComponent<DetailsButtonTrophyRoom>();

                DetailsButtonTrophyRoom dehut = instantiatedTrophy.gameObject.GetComponent<DetailsButtonTrophyRoom>();

                dehut.Name = monstersToSet[i].Name;
                dehut.Description = "Opis fali za " + monstersToSet[i].Name + " trofej";

                instantiatedTrophy.gameObject.SetActive(true);

                // 2) instantiraj camera and model za svaki trofej

                GameObject cameraAndModelPrefab = (GameObject)Resources.Load("Trophies/Prefabs/CameraAndModel");

                GameObject cameraObject = (GameObject)Instantiate(cameraAndModelPrefab, Vector3.zero, Quaternion.identity);

                Camera camera = cameraObject.transform.GetChild(0).GetComponent<Camera>();

                // Each trophy gets its own 1024x1024 render texture with a 24-bit depth buffer,
                // because one camera per model writes into the RawImage of its own slot.
                RenderTexture newTexture = new RenderTexture(1024, 1024, 24);

                camera.targetTexture = newTexture;

                Transform imgTemp = instantiatedTrophy.FindChild("RawImage");
                RawImage img = imgTemp.GetComponent<RawImage>();

                img.texture = newTexture;

                Transform imgNumberTemp = instantiatedTrophy.FindChild("txtNumOfTrophy");
                TextMeshProUGUI txtNumTrophy = imgNumberTemp.GetComponent<TextMeshProUGUI>();

                txtNumTrophy.text = numsCaughtOfEachMonster[i].ToString();

                // The camera rig is moved under the slot and then zeroed locally, which cancels
                // the world-space placement used at instantiation.
                cameraObject.transform.parent = instantiatedTrophy;
                cameraObject.transform.localPosition = Vector3.zero;
                cameraObject.transform.localRotation = Quaternion.identity;

                Transform placeForModel = cameraObject.transform.FindChild("PlaceForModel");

                GameObject monsterPrefab = (GameObject)Resources.Load("Characters/" + monstersToSet[i].PrefabPath);
                GameObject instantiatedMonster = (GameObject)Instantiate(monsterPrefab, Vector3.zero, Quaternion.identity);

                AvatarCustomSkin monsterCustomClass = instantiatedMonster.GetComponent<AvatarCustomSkin>();

                // A new Material copied from the trophy template takes the first mesh's main
                // texture, so the monster is drawn in the trophy style with its own skin. The
                // shared template asset is not modified.
                Material setMat = new Material((Material)Resources.Load("Trophies/Prefabs/TrophyMaterial", typeof(Material)));
                if (monsterCustomClass.avatarMesh.Length > 0)
                {
                    setMat.mainTexture = monsterCustomClass.avatarMesh[0].materials[0].mainTexture;
                    monsterCustomClass.SetMaterialOnMeshes(setMat);
                }

                instantiatedMonster.transform.parent = placeForModel;
                instantiatedMonster.transform.localPosition = Vector3.zero;
                instantiatedMonster.transform.localRotation = Quaternion.identity;

            }
        }
        else
            return;
    }

    //jednostavna -> iz player prefsa dohvata podatke o monstrumima
    public void DeserializeTrophyData()
    {
        // Reads the trophy catch counts saved under the PlayerPrefs key HunterTrophy as a Base64
        // string holding a BinaryFormatter-serialized Dictionary<int, int>.
        string trophyData = string.Empty;

        if (PlayerPrefs.HasKey("HunterTrophy"))
            trophyData = PlayerPrefs.GetString("HunterTrophy");

        // With no saved key or an empty string, the method returns early and the trophy field
        // keeps whatever it held before.
        if (trophyData == string.Empty)
            return;

        MemoryStream ms2 = new MemoryStream(Convert.FromBase64String(trophyData));

        BinaryFormatter bf2 = new BinaryFormatter();
        // The as cast leaves trophy null if the stream holds some other type, instead of throwing
        // an InvalidCastException.
        trophy = bf2.Deserialize(ms2) as Dictionary<int, int>;
    }

    private void GetAllPoinstForTrophy()
    {

    }

    //refenca za ikonice
    private void LoadAllTrophySprites()
    {
        // Caches every sprite under Resources/Trophies/Icons. GetTrophyImageSprite searches only
        // this array, so this method has to run first.
        trophySprites = Resources.LoadAll<Sprite>("Trophies/Icons").Cast<Sprite>().ToArray();
    }

    //prebaci mi sprite za trenutno monstruma I lvl
    private Sprite GetTrophyImageSprite(string name, string state)
    {
        // Looks for a sprite named name + "_" + state. For example, ("Abc", "opis") matches a
        // sprite named Abc_opis. It returns the first match, or null when none is found.
        Sprite imageToReturn = null;

        string imageName = name + "_" + state;

        for (int i = 0; i < trophySprites.Length; i++)
        {
            if (trophySprites[i].name == imageName)
            {
                imageToReturn = trophySprites[i];
                return imageToReturn;
            }
        }

        return imageToReturn;
    }

    /// <summary>
    /// Upper-cases only the first character, so "abc" becomes "Abc" and the rest is left as it was.
    /// Null or empty input returns an empty string.
    /// </summary>
    private string FirstCharUpperCase(string input)
    {
        string text = string.Empty;

        if (!String.IsNullOrEmpty(input))
        {
            char first = input.First();

            text = first.ToString().ToUpper() + input.Substring(1);
        }
        return text;
    }

    /// <summary>
    /// Fills the details panel from the clicked DetailsButtonTrophyRoom, with its name and
    /// description, and then shows the panel.
    /// </summary>
    public void ClickDetailButton(Button btn, DetailsButtonTrophyRoom dt)
    {
        // The panel is hidden first and shown again at the end through ShowTrophyoDetailsPanel,
        // which also looks it up under mainpage if the reference is not set.
        pnlTrophyDetails.gameObject.SetActive(false);

        m_nameTrophyDetails.text = dt.Name;
        descTrophyDetails.text = dt.Description;

        //settuj mu name of image based on state
        string name = FirstCharUpperCase(dt.Name);

        Sprite imagesDinoDetails = GetTrophyImageSprite(name, "opis");

        ShowTrophyoDetailsPanel();
    }

    public void HideDinoDetailsPanel()
    {
        // pnlTrophyDetails is looked up lazily by name under mainpage the first time it is needed,
        // and the reference is kept for later calls.
        if (pnlTrophyDetails == null)
            pnlTrophyDetails = (mainpage.Find("pnlTrophyDetails")).gameObject;

        pnlTrophyDetails.gameObject.SetActive(false);
    }

    private void ShowTrophyoDetailsPanel()
    {
        if (pnlTrophyDetails == null)
            pnlTrophyDetails = (mainpage.Find("pnlTrophyDetails")).gameObject;
        pnlTrophyDetails.gameObject.SetActive(true);
    }

    #endregion
    #region trophyroom
    private void PoolTrophyRoom()
    {
        // Creates the ten pooled trophy items only when a hunter game mode exists. The items are
        // added to the existing trophyRoomPool list rather than a new one.
        if (!Helpers.DataCont.HasSomeGameMode(ModType.hunter))
            return;

        for (int i = 0; i < 10; i++)
        {
            GameObject newTrophy = Instantiate(trophyPrefab);
            newTrophy.transform.parent = trophyRoomParent;

            trophyRoomPool.Add(newTrophy);
            newTrophy.SetActive(false);
        }
    }

    /// <summary>
    /// The free test uses activeSelf, so an item switched on stays taken even while
    /// trophyRoomParent's panel is hidden. When every item is in use, a new one is instantiated and
    /// added to the pool.
    /// </summary>
    private GameObject GetTrophyItem()
    {
        GameObject trophyToReturn = null;

        for (int i = 0; i < trophyRoomPool.Count; i++)
        {
            if (!trophyRoomPool[i].activeSelf)
            {
                trophyToReturn = trophyRoomPool[i];
                break;
            }
        }

        if (trophyToReturn == null)
        {
            GameObject trophy = Instantiate(trophyPrefab);
            trophy.transform.parent = trophyRoomParent;
            trophyRoomPool.Add(trophy);
            trophy.SetActive(false);

            trophyToReturn = trophy;
        }

        // The item is activated before it is returned, and its scale is reset because reparenting
        // under the UI can change it.
        trophyToReturn.SetActive(true);
        trophyToReturn.transform.localScale = Vector3.one;
        return trophyToReturn;
    }

    //postavlja trofeje koje je igrac ulovio, ili poruku da ih nema
    private void SetTrophyRoomInfo()
    {
        //get data from PlayerPrefs
        DeserializeTrophyData();
        Characters allMonsters = (Characters)Resources.Load("charactersData");

        // Reloads the counts from PlayerPrefs, then shows one button per caught monster, or only
        // the empty-room message when the dictionary has no entries.
        if (trophy.Count > 0)
        {
            // The buttons follow the order of allMonstersAvailable, not the dictionary, and
            // monsters whose ID is not a key are skipped.
            for (int i = 0; i < allMonsters.allMonstersAvailable.Count; i++)
            {
                //ako nema u dict-u tog id-a znaci da ga korisnik nije ulovio
                if (!trophy.ContainsKey(allMonsters.allMonstersAvailable[i].id))
                    continue;

                Button btnTrophyItem = GetTrophyItem().GetComponent<Button>();

                SetupTrophyButton(btnTrophyItem, allMonsters.allMonstersAvailable[i]);

                Debug.LogError("imas uhvacenih " + trophy[allMonsters.allMonstersAvailable[i].id]);
            }

            // The scroll container (trophyRoomParent's parent) and the info text are switched so
            // that only one of them is visible.
            trophyRoomParent.parent.gameObject.SetActive(true);
            txtTrophyRoomInfo.gameObject.SetActive(false);
        }
        else
        {
            trophyRoomParent.parent.gameObject.SetActive(false);
            //prikazi da player nema trofeja

            txtTrophyRoomInfo.gameObject.SetActive(true);
            txtTrophyRoomInfo.text = "You have not collected any trophies, your trophy room is empty.";
        }


    }

    private void SetupTrophyButton(Button btn, CharacterData cData)
    {
        //name of the monster
        //model monstrum
        //opis

        TextMeshProUGUI monsterButtonName = btn.transform.Find("imageDinoInfo/txtDinoName").GetComponent<TextMeshProUGUI>();

        // The child paths imgModel, imageDinoInfo/txtDinoName and CameraAndModel/Camera or
        // PlaceForModel under the image must exist on the trophy prefab, or the lookups find
        // nothing.
        RawImage img = btn.transform.Find("imgModel").GetComponent<RawImage>();

        Camera cam = img.transform.Find("CameraAndModel/Camera").GetComponent<Camera>();

        Transform placeForModel = img.transform.Find("CameraAndModel/PlaceForModel");

        // The monster prefab is loaded from Resources/Characters using the character's PrefabPath
        // and then instantiated as a new copy for this button.
        GameObject monster = Resources.Load<GameObject>("Characters/" + cData.PrefabPath);
        monster = Instantiate(monster);

        AvatarCustomSkin monsterCustomClass = monster.GetComponent<AvatarCustomSkin>();
        Material setMat = new Material((Material)Resources.Load("Trophies/Prefabs/TrophyMaterial", typeof(Material)));
        // Here the copied trophy material is applied as loaded, and no texture is taken from the
        // monster's own mesh.
        if (monsterCustomClass.avatarMesh.Length > 0)
        {
            monsterCustomClass.SetMaterialOnMeshes(setMat);
        }

        // After reparenting, the scale, rotation and position are reset so the model sits exactly
        // on PlaceForModel.
        monster.transform.parent = placeForModel;
        monster.transform.localScale = Vector3.one;
        monster.transform.localEulerAngles = Vector3.zero;
        monster.transform.localPosition = Vector3.zero;

        //textura je ok
        RenderTexture newTexture = new RenderTexture(1024, 1024, 24);
        // A new 1024x1024 render texture links this button's camera to its RawImage, so each
        // trophy shows its own live render.
        cam.targetTexture = newTexture;

        img.texture = newTexture;

        Button detailsButton = btn.transform.Find("imageDinoInfo").GetComponent<Button>();

        monsterButtonName.text = cData.Name;

        // The model holder is turned 164.3 degrees around Y, and this angle is applied to every
        // trophy.
        placeForModel.localEulerAngles = new Vector3(0, 164.3f, 0);

        //we need to translate the position of monster in order not to have closeups, far far...
        if (cData.hasTrophyOffsets)
        {
            cam.orthographicSize = cData.cameraSize;
            // offsetPosition is split on ';' and parsed with the invariant culture, so
            // "0.5;-1.2;3" gives (0.5, -1.2, 3) whatever the device locale. It needs at least
            // three parts.
            string[] offsets = cData.offsetPosition.Split(';');

            placeForModel.transform.localPosition = new Vector3(float.Parse(offsets[0], CultureInfo.InvariantCulture), float.Parse(offsets[1], CultureInfo.InvariantCulture), float.Parse(offsets[2], CultureInfo.InvariantCulture));
        }

        // The details button receives the same RawImage, so the details screen can reuse its
        // render texture.
        SubscribeTrophyButtonEvent(detailsButton, img, cData.Name, cData.Description);

    }

    private void SubscribeTrophyButtonEvent(Button btn, RawImage img, string name, string description)
    {
        // Old listeners are removed first, so a reused pooled button opens only the current
        // monster's details.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() => { TrophyDescriptionFromTrophyRoom(img, name, description); });
    }

    //desavanje od glavnog trofeja do pojedinacnog opisa
    private void TrophyDescriptionFromTrophyRoom(RawImage img, string name, string description)
    {
        // Switches from the trophy room to the details panel and fills it from the values captured
        // when the button was subscribed.
        if (Helpers.DataCont.useAnnoyingAds)
            ClickCounter++;

        pnlTrophyDetails.SetActive(true);
        pnlTrophyRoom.SetActive(false);

        // The details image shares the trophy's render texture rather than copying it, so it shows
        // the same live camera output.
        imgTrophyDetails.texture = img.texture;
        m_nameTrophyDetails.text = name;
        descTrophyDetails.text = description;
    }

    //od detalja nazad na trofej sobu
    private void TrophyRoomFromTrophyInfo()
    {
        // Returns from the details screen to the trophy room and also keeps the main panel hidden.
        if (Helpers.DataCont.useAnnoyingAds)
            ClickCounter++;

        pnlTrophyDetails.SetActive(false);
        pnlTrophyRoom.SetActive(true);
        pnlMain.SetActive(false);
    }

    #endregion

    public Shop GetShop()
    {
        return shop;
    }

    public SetGunsModule GetSetGunsModule()
    {
        return scrollerGuns;
    }

    //uzimanje svih tekstova za coinove na sceni
    private void FindAllCoins()
    {
        // Collects the TextMeshProUGUI on every CoinsControl object that FindObjectsOfType finds,
        // which leaves out inactive objects, and replaces any earlier list.
        CoinsControl[] allCoins = FindObjectsOfType<CoinsControl>();

        allCoinsFromMain = new List<TextMeshProUGUI>();

        for (int i = 0; i < allCoins.Length; i++)
        {
            TextMeshProUGUI seen = allCoins[i].GetComponent<TextMeshProUGUI>();

            allCoinsFromMain.Add(seen);
        }
    }

    /// <summary>
    /// Writes the same coin total to each label gathered by FindAllCoins. It relies on that list
    /// having been built first.
    /// </summary>
    public void UpdateAllCoinsTextValues(int currentCoins)
    {
        for (int i = 0; i < allCoinsFromMain.Count; i++)
        {
            allCoinsFromMain[i].text = currentCoins.ToString();
        }
    }


    public void SetAndOpenChestBeforeTime(ChestItem item, bool silver)
    {
        // Shows the confirmation panel for opening a chest early and rewires its buttons for this
        // chest.
        pnlOpenChestBeforeTimer.gameObject.SetActive(true);

        // Listeners are cleared before each new one is added, so pressing Yes opens only the chest
        // passed in the latest call.
        btnYesOpenBeforeTime.onClick.RemoveAllListeners();
        btnYesOpenBeforeTime.onClick.AddListener(() => item.OpenChestBeforeTime());

        btnNoOpenBeforeTime.onClick.RemoveAllListeners();
        btnNoOpenBeforeTime.onClick.AddListener(() => HideOpenChestBeforeTIme());

        // The price comes from the silver or the gold constant. It is inserted into TextMeshPro
        // rich text, with the amount shown in red and the word coins in yellow.
        int valueCost = silver ? Constants.SILVER_CHEST_COST_BEFORE_TIME : Constants.GOLD_CHEST_COST_BEFORE_TIME;

        txtOpenBeforeTime.text = "Are you sure you want to open this chest before time runs out for <color=red>"
            + valueCost.ToString() + "</color> <color=yellow>coins</color>?";
    }

    public void HideOpenChestBeforeTIme()
    {
        // Plays the click sound and hides the confirmation panel without changing any chest.
        cm.Play();
        pnlOpenChestBeforeTimer.gameObject.SetActive(false);
    }

    //dodavanje novca za testiranje
    private void CheatGold()
    {
        // While Left Shift and G are both held, sets shop.Crystals to 999999 and logs that it did
        // so.
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.G))
        {
            Debug.LogError("Adding 999999 gold");
            shop.Crystals = 999999;
        }
    }

    //paljenje chest-a u odnosu na to da li je glavni meni ukljucen
    private void SetChestVisibility()
    {
        // With chests enabled, pnlChest mirrors whether pnlMain is active in the hierarchy, and
        // otherwise it stays hidden.
        if (Helpers.DataCont.useChest)
            pnlChest.SetActive(pnlMain.activeInHierarchy);
        else
            pnlChest.SetActive(false);
    }

    //prikazuje master notifikacije sa slikama, naslovima, opisima I linkovima
    private void OpenMasterNotifications()
    {
        // The analytics event and the click sound fire before the empty check, so they are
        // recorded even when there is nothing to show.
        if (Helpers.DataCont.useAnnoyingAds)
            ClickCounter++;

        GameAnalytics.NewDesignEvent("UI:Menu:Click on notifications");

        cm.Play();

        // With no notifications, it logs and returns, and the main panel stays visible.
        if (Helpers.DataCont.allMasterNotifications.Count <= 0)
        {
            Debug.LogError("nema notifikacija");
            return;
        }

        // The panel always opens on the first notification in the list, and the sidebar buttons
        // switch to the others.
        SetMasterNotificationData(Helpers.DataCont.allMasterNotifications[0]);

        pnlMasterNotifications.SetActive(true);
        pnlMain.gameObject.SetActive(false);
    }

    //postavlja vrednosti za jednu masterNotifikaciju
    private void SetMasterNotificationData(MasterNotification notification)
    {
        cm.Play();

        // The image is loaded from Resources using imagePath, so that value must be a
        // Resources-relative path.
        imgMasterNotification.texture = Resources.Load<Texture2D>(notification.imagePath);
        txtMasterNotificationTitle.text = notification.title;
        txtMasterNotificationDescription.text = notification.description;

        // Link and in-app notifications turn the button on. Other notifications hide it.
        if (notification.hasLink)
        {
            // hasLink is checked before inapps, so a notification with both set gets a link
            // button.
            btnMasterNotificationLink.gameObject.SetActive(true);
            btnMasterNotificationLink.onClick.RemoveAllListeners();

            // Plain links open through Application.OpenURL. Store links choose their identifier by
            // platform, with Apple using iOSID and other stores using promotionBundleID.
            if (!notification.isAppStoreLink)
            {
                btnMasterNotificationLink.onClick.AddListener(() =>
                {
                    Application.OpenURL(notification.notificationLink);
                    GameAnalytics.NewDesignEvent("UI:Marketing:Promo Visited " + notification.title);
                });
            }
            else if (notification.myAppStore == DataContainer.RatingPlatform.AppleStore)
            {
                // Each store handler also logs a GameAnalytics design event that includes the
                // notification title.
                btnMasterNotificationLink.onClick.AddListener(() => { OpenInAppStore(notification.myAppStore, notification.iOSID.ToString()); GameAnalytics.NewDesignEvent("UI:Marketing:Promo Visited " + notification.title); });
            }
            else
            {
                //open game in a store
                btnMasterNotificationLink.onClick.AddListener(() =>
                {
                    OpenInAppStore(notification.myAppStore, notification.promotionBundleID);
                    GameAnalytics.NewDesignEvent("UI:Marketing:Promo Visited " + notification.title);
                });
            }

        }
        else if (notification.inapps)
        {
            // In-app notifications turn the button into a shortcut to the coins panel, passing
            // pnlMasterNotifications as the panel to leave.
            btnMasterNotificationLink.gameObject.SetActive(true);
            btnMasterNotificationLink.onClick.RemoveAllListeners();
            btnMasterNotificationLink.onClick.AddListener(() => { GoToCoinsPanel(pnlMasterNotifications); });
        }
        else
        {
            btnMasterNotificationLink.gameObject.SetActive(false);
        }

        // Marking the notification as shown and then recounting keeps the unread badge in step
        // after each viewed notification.
        notification.isShown = true;
        SetUnreadMasterNotifications();
    }

    //event listener za master notifikacije
    private void SetMasterNotificationsEventListener(Button btn, MasterNotification mn)
    {
        // The handler captures the notification passed into this method, so each sidebar button
        // stays bound to its own notification and not to the loop index.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() => { SetMasterNotificationData(mn); });
    }

    //postavlja sidebar na osnovu svih trenutno dostupnih notifikacija
    private void SetMasterNotificationsSidebar()
    {
        // Instantiates one sidebar button per notification under parentMasterNotificationsSidebar,
        // labels it with the title and wires it to SetMasterNotificationData.
        for (int i = 0; i < Helpers.DataCont.allMasterNotifications.Count; i++)
        {
            GameObject notificationGO = Instantiate(btnPrefabMasterNotification);
            notificationGO.transform.parent = parentMasterNotificationsSidebar;
            notificationGO.transform.localScale = Vector3.one;
            notificationGO.SetActive(true);

            //set text
            notificationGO.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = Helpers.DataCont.allMasterNotifications[i].title;

            //set on click
            Button btnOnList = notificationGO.GetComponent<Button>();

            SetMasterNotificationsEventListener(btnOnList, Helpers.DataCont.allMasterNotifications[i]);
            // Building the sidebar clears isShown on every notification, so all of them count as
            // unread again until they are opened.
            Helpers.DataCont.allMasterNotifications[i].isShown = false;
        }
    }

    //izlazak iz master notifikacije nazad u glavni meni
    private void CloseMasterNotifications()
    {
        // Returns to the main menu by showing pnlMain and hiding the notifications panel.
        if (Helpers.DataCont.useAnnoyingAds)
            ClickCounter++;

        cm.Play();
        pnlMain.gameObject.SetActive(true);
        pnlMasterNotifications.SetActive(false);
    }

    //odvaja samo popup notifikacije
    private void PopulateOnlyPopups()
    {
        // Rebuilds allPopupNotifications from scratch with only the Popup-type notifications, in
        // their original order.
        allPopupNotifications = new List<MasterNotification>();

        for (int i = 0; i < Helpers.DataCont.allMasterNotifications.Count; i++)
        {
            if (Helpers.DataCont.allMasterNotifications[i].notificationType == MasterNotification.MasterNotificationType.Popup)
                allPopupNotifications.Add(Helpers.DataCont.allMasterNotifications[i]);
        }
    }

    //uzima broj novih notifikacija I prikazuje ga
    private void SetUnreadMasterNotifications()
    {
        // Counts notifications not yet shown whose visibility rule still allows them. A null list
        // leaves the count at 0.
        int numOfUnreadNotifications = 0;

        if (Helpers.DataCont.allMasterNotifications != null)
        {
            for (int i = 0; i < Helpers.DataCont.allMasterNotifications.Count; i++)
            {
                if (!Helpers.DataCont.allMasterNotifications[i].isShown) //if it's not already shown, we can show it
                {   
                    switch (Helpers.DataCont.allMasterNotifications[i].notificationVisibility)
                    {
                        case MasterNotification.MasterNotificationVisibility.Session:
                            // Session notifications count only while the session's popups have not
                            // been shown yet.
                            if (Constants.POPUPS_FOR_THIS_SESSION_SHOWN == false)
                                numOfUnreadNotifications++;
                            break;

                        case MasterNotification.MasterNotificationVisibility.Days:
                            // Days notifications count only when their timeEnding equals
                            // string.Empty.
                            if (Helpers.DataCont.allMasterNotifications[i].timeEnding == string.Empty)
                                numOfUnreadNotifications++;
                            break;
                        case MasterNotification.MasterNotificationVisibility.View:
                            if (Helpers.DataCont.allMasterNotifications[i].isViewed == false)
                                numOfUnreadNotifications++;
                            break;
                        case MasterNotification.MasterNotificationVisibility.EveryXSessions:
                            // Example: with sessions set to 3, session 6 counts (6 % 3 == 0) and
                            // session 7 does not, and neither counts once this session's popups
                            // were shown.
                            if (Constants.POPUPS_FOR_THIS_SESSION_SHOWN == false && Constants.CURRENT_SESSION % Helpers.DataCont.allMasterNotifications[i].sessions == 0)
                                numOfUnreadNotifications++;
                            break;
                        case MasterNotification.MasterNotificationVisibility.SpecificSessions:
                            // SpecificSessions counts only when the current session number is in
                            // sessionNumbers and this session's popups have not been shown.
                            if (Constants.POPUPS_FOR_THIS_SESSION_SHOWN == false && Helpers.DataCont.allMasterNotifications[i].sessionNumbers.Contains(Constants.CURRENT_SESSION))
                                numOfUnreadNotifications++;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        // The total is written as plain text, so a count of 0 still shows "0".
        txtNotificationsUnread.text = numOfUnreadNotifications.ToString();
    }



}

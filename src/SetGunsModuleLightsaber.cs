/*
 * Lightsaber version of the weapon list builder. Initialize must be called to choose the gun list,
 * based on game mode, saved data and the selected skin, and to clone this object's first child
 * once per GunClass. Each clone gets a GunLightsaber bound to its record and a button that sends
 * it to MenuManagerLightSaber.SelectGunPreview. It also subscribes the clone's CheckBoost to the
 * menu's time event and sets its lock panel from Unlocked. gunChildren also supplies random picks
 * for boosts and for experience rewards, which save the gun data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SetGunsModuleLightsaber : MonoBehaviour
{
    GameObject modelPrefab;
    List<GameObject> pnlsForZORder;
    bool inMainScene;
    /// <summary>
    /// Highest Damage seen while building; nothing here resets it, so it only grows across
    /// rebuilds.
    /// </summary>
    public float maxGunDamage;
    List<GunLightsaber> gunChildren = new List<GunLightsaber>();

    MenuManagerLightSaber menu;

    void Start()
    {
        enabled = true;
    }

    public void Initialize()
    {
        if (Helpers.DataCont == null)
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer");

        // Child 0 is the template. Clones are added after it under this same parent.
        modelPrefab = transform.GetChild(0).gameObject;

        if (Constants.GAMEMODE != ModType.campaign)
        {
            if (!Constants.MORE_CHARACTERS)
            {

                // Level 0 counts as the main scene; only there is gun data loaded or created
                // first.
                if (Application.loadedLevel == 0 && Helpers.DataCont != null)
                {
                    inMainScene = true;
                    if (PlayerPrefs.HasKey("GunData"))
                    {
                        Helpers.DataCont.LoadGunData();
                    }
                    else
                    {
                        GunDefinition.SetMyGunsFirstTime();
                    }

                }

                // Going through RegenerateData means a second Initialize destroys the previous
                // clones before rebuilding.
                RegenerateData(GunDefinition.allMyGuns);
            }
            else
            {
                Characters GunData = (Characters)Resources.Load("CharactersData", typeof(Characters));

                if (Application.loadedLevel == 0)
                {
                    inMainScene = true;
                }

                // With MORE_CHARACTERS on and no AvatarSkin key, no branch builds anything.
                if (PlayerPrefs.HasKey("AvatarSkin"))
                {
                    int idSkin = PlayerPrefs.GetInt("AvatarSkin");

                    if (PlayerPrefs.HasKey("GunDataID" + idSkin))
                    {
                        Debug.LogError("Character weapon settings already exists!");

                        string characterGunDatas = PlayerPrefs.GetString("GunDataID" + idSkin);
                        GunDefinition.allMyGuns = Helpers.DeserializeBinaryDataFromString<List<GunClass>>(characterGunDatas);
                        RegenerateData(GunDefinition.allMyGuns);
                    }
                    else
                    {
                        CharacterData cd = GunData.GetCharDataById(idSkin);
                        if (cd != null)
                        {
                            if (cd.weapons.Count > 0)
                            {
                                // The character's own weapon list seeds GunDefinition; a character
                                // with no weapons gets the default set instead.
                                GunDefinition.SetMyGunsFirstTime(cd.weapons);

                                RegenerateData(GunDefinition.allMyGuns);
                            }
                            else
                            {
                                GunDefinition.SetMyGunsFirstTime();
                                RegenerateData(GunDefinition.allMyGuns);
                            }
                        }
                    }
                }
            }
        }
        else // campajn
        {
            // Campaign calls GenerateInternaly directly, so existing clones are not removed first.
            Node myCurrNode = Helpers.DataCont.allCampaigne[Helpers.DataCont.nodeIDCurrent];
            if(myCurrNode.AllMyGuns != null)
            {
                GunDefinition.allMyGuns = myCurrNode.AllMyGuns;
                GenerateInternaly(GunDefinition.allMyGuns);
            }
            if(myCurrNode.AllAvailableGuns != null)
            {
                GunDefinition.allGuns = myCurrNode.AllAvailableGuns;
            }
        }
    }


    void GenerateInternaly(List<GunClass> gunsAvailable)
    {
        bool activeBoosterExists = false;
        pnlsForZORder = new List<GameObject>();

        for (int i = 0; i < gunsAvailable.Count; i++)
        {
            if (gunsAvailable[i].Damage > maxGunDamage)
            {
                maxGunDamage = gunsAvailable[i].Damage;
            }
            GunClass gunC = gunsAvailable[i];
            if (gunC.BoostActive)
            {
                activeBoosterExists = true;
            }
            FillDataFromGunClass(gunC);
        }
    }

    /// <summary>
    /// The click lambda captures this call's gunPrefab, so each button previews its own entry.
    /// </summary>
    public void FillDataFromGunClass(GunClass gunClass)
    {

        GameObject gunPrefab = (GameObject)Instantiate(modelPrefab, transform.position, transform.rotation);
        gunPrefab.SetActive(true);
        pnlsForZORder.Add(gunPrefab.gameObject);

        gunPrefab.name = gunClass.Name;
        gunChildren.Add(gunPrefab.GetComponent<GunLightsaber>());

        GunLightsaber GunLightsaberScript = gunPrefab.GetComponent<GunLightsaber>();
        GunLightsaberScript.AwakeCall(gunClass);

        gunPrefab.transform.parent = transform;
        gunPrefab.transform.localScale = Vector3.one;

        Button _gunButton = gunPrefab.GetComponent<Button>();

        // The menu is looked up once and cached. Without it, clones get no click handler and no
        // time subscription.
        if(menu == null)
        {
            menu = FindObjectOfType<MenuManagerLightSaber>();
        }

        if (menu != null)
        {
            _gunButton.onClick.AddListener(() => 
            {
                menu.SelectGunPreview(gunPrefab.GetComponent<GunLightsaber>());
            });

            // Every later onTimeReceived call passes its time string to this gun's CheckBoost.
            menu.onTimeReceived += GunLightsaberScript.CheckBoost;
        }

        if(gunClass.Unlocked)
        {
            GunLightsaberScript.pnlLocked.SetActive(false);
        }
        else
        {
            GunLightsaberScript.pnlLocked.SetActive(true);
        }

        gunPrefab.SetActive(true);
    }

    /// <summary>
    /// Linear search by record ID; returns null when no entry matches.
    /// </summary>
    GunLightsaber GetGunByID(int ID)
    {
        for (int i = 0; i < gunChildren.Count; i++)
        {
            if(gunChildren[i].myGunClass.ID == ID)
            {
                return gunChildren[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Candidates are unlocked, not boosted, and below the top level; with 5 levels, GunLevel 4 is
    /// excluded. Returns null when no gun qualifies.
    /// </summary>
    public GunLightsaber GetRandomGunForBoost()
    {
        List<GunLightsaber> unlockedUnboosted = new List<GunLightsaber>();

        for (int i = 0; i < gunChildren.Count; i++)
        {
            if(gunChildren[i].myGunClass.Unlocked && !gunChildren[i].myGunClass.BoostActive && gunChildren[i].myGunClass.GunLevel < gunChildren[i].myGunClass.gunLevels.Count - 1)
            {
                unlockedUnboosted.Add(gunChildren[i]);
            }
        }
        if(unlockedUnboosted.Count > 0)
        {
            int frandom = UnityEngine.Random.Range(0,unlockedUnboosted.Count);
            return unlockedUnboosted[frandom];
        }
        return null;
    }

    /// <summary>
    /// Returns false, with gl null and xp 0, when every gun is locked or at its top level.
    /// </summary>
    public bool AddExperienceToRandomGun(out GunLightsaber gl, out int xp)
    {
        //UnlockedAndNotAtMaxLevel
        List<GunLightsaber> guns = new List<GunLightsaber>();
        for (int i = 0; i < gunChildren.Count; i++)
        {
            if(gunChildren[i].myGunClass.Unlocked && gunChildren[i].myGunClass.GunLevel < gunChildren[i].myGunClass.gunLevels.Count - 1)
            {
                guns.Add(gunChildren[i]);
            }
        }
        if (guns.Count == 0)
        {
            gl = null;
            xp = 0;
            return false;
        }
        int random = UnityEngine.Random.Range(0, guns.Count);
        // The integer Random.Range excludes its upper bound, so the reward is 50 to 249 XP.
        int expToAdd = UnityEngine.Random.Range(50, 250);

        // Only Experience rises here; the level changes only through UpgradeGun.
        guns[random].myGunClass.Experience += expToAdd;
        if (!Constants.MORE_CHARACTERS)
        {
            Helpers.DataCont.SaveGunDataToPlayerPrefs();
        }
        else
        {
            Helpers.DataCont.SaveCharacterSpecificWeapons();
        }

        gl = guns[random];
        xp = expToAdd;
        return true;
    }
    /// <summary>
    /// On the first call pnlsForZORder is null, so nothing is destroyed before generating.
    /// </summary>
    public void RegenerateData(List<GunClass> gunsForCharacter)
    {
        if(pnlsForZORder != null)
        {
            foreach (var item in pnlsForZORder)
            {
                Destroy(item);
            }
            pnlsForZORder.Clear();
            gunChildren.Clear();
        }
        GenerateInternaly(gunsForCharacter);
    }
}

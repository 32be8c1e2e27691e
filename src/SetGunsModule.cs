/*
 * Builds the weapon list in Awake. It first chooses which List<GunClass> to show: campaign mode
 * uses the current campaign node, while other modes use saved PlayerPrefs data, per-skin data when
 * MORE_CHARACTERS is on, or a fresh set from GunDefinition. It then instantiates one ModelGun
 * prefab per entry under this transform and binds its Gun component. Created objects go into
 * pnlsForZORder and their Gun scripts into gunChildren; RegenerateData clears both and rebuilds.
 * An active boost triggers one time request, whose answer SetBoosterDataAftherGetTimeResponce
 * passes to each boosted Gun. OnEnable reapplies records queued in DataCont.modifiedGuns.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

public class SetGunsModule : MonoBehaviour 
{
    GameObject modelPrefab;
    List<GameObject> pnlsForZORder;
    bool inMainScene;
    [HideInInspector]
    public List<Gun> gunChildren = new List<Gun>();

    public List<Gun> GetGunCildren()
    {
        return gunChildren;
    }

    /// <summary>
    /// Awake runs before any Start, so DataContainer is loaded from Resources here if nothing has
    /// set it yet.
    /// </summary>
    void Awake ()
    {
        if(Helpers.DataCont == null)
		    Helpers.DataCont = (DataContainer)Resources.Load ("dataContainer");

		modelPrefab = (GameObject)Resources.Load ("UGUIPrefabs/ModelGun");
		if (modelPrefab == null)
			modelPrefab = (GameObject)Resources.Load ("UGUIPrefabs/ModelGun");
		
		if(Constants.GAMEMODE!= ModType.campaign)
		{
			if(!Constants.MORE_CHARACTERS )
			{

				// Build index 0 counts as the main scene. Only there is gun data loaded or
				// created; other scenes build from whatever GunDefinition.allMyGuns already holds.
				if(SceneManager.GetActiveScene().buildIndex==0 && Helpers.DataCont != null)
				{
					inMainScene = true;
                    if (PlayerPrefs.HasKey ("GunData"))
                    {
                        Helpers.DataCont.LoadGunData ();
                    }
                    else
                    {
                        GunDefinition.SetMyGunsFirstTime ();
                    }

                }
                // Runs in every scene in this branch, after the optional load above.
                GenerateInternaly (GunDefinition.allMyGuns);
            }
            else
            {
                Characters GunData = (Characters)Resources.Load ("CharactersData", typeof(Characters));

                if (SceneManager.GetActiveScene().buildIndex == 0)
                {
                    inMainScene = true;
                }

                // The selected skin id picks a saved per-character list; for example, skin 3 reads
                // the key GunDataID3.
                if (PlayerPrefs.HasKey ("AvatarSkin"))
                {
                    int idSkin = PlayerPrefs.GetInt ("AvatarSkin");

                    if (PlayerPrefs.HasKey ("GunDataID" + idSkin))
                    {
                        string characterGunDatas = PlayerPrefs.GetString ("GunDataID" + idSkin);
                        GunDefinition.allMyGuns = Helpers.DeserializeBinaryDataFromString<List<GunClass>> (characterGunDatas);
                        // On a first build pnlsForZORder is still null, so RegenerateData destroys
                        // nothing and only generates.
                        RegenerateData (GunDefinition.allMyGuns);
                    }
                    else
                    {
                        // Without a saved list for this skin, the character definition decides
                        // which list is built. If no character has this id, cd is null and nothing
                        // is built.
                        CharacterData cd = GunData.GetCharDataById (idSkin);
                        if (cd != null)
                        {
                            if (cd.weapons.Count > 0)
                            {
                                if (PlayerPrefs.HasKey ("GunData"))
                                {
                                    Helpers.DataCont.LoadGunData ();
                                    GenerateInternaly (GunDefinition.allMyGuns);
                                }
                                else
                                {
                                    GunDefinition.SetMyGunsFirstTime ();
                                    GenerateInternaly (GunDefinition.allMyGuns);
                                }
                            }
                            else
                            {
                                GunDefinition.SetMyGunsFirstTime ();
                                GenerateInternaly (GunDefinition.allMyGuns);
                            }
                        }
                    }
                }
                else
                {
                    GunDefinition.SetMyGunsFirstTime ();
                    GenerateInternaly (GunDefinition.allMyGuns);
                }
            }
		}
		else // campajn
		{
			// Campaign mode uses the current node. A node without AllMyGuns builds no entries, and
			// AllAvailableGuns replaces the global catalogue only when present.
			Node myCurrNode = Helpers.DataCont.allCampaigne[Helpers.DataCont.nodeIDCurrent];
			if(myCurrNode.AllMyGuns!=null)
			{
				GunDefinition.allMyGuns = myCurrNode.AllMyGuns;
				GenerateInternaly(GunDefinition.allMyGuns);
			}
			if(myCurrNode.AllAvailableGuns!=null)
			{
				GunDefinition.allGuns = myCurrNode.AllAvailableGuns;
			}
		}
    }

    /// <summary>
    /// Each queued record rebinds the Gun with the matching ID. The queue and flag are then reset,
    /// so each change is applied once.
    /// </summary>
    void OnEnable ()
    {
        if (Helpers.DataCont.gunDataChanged && Helpers.DataCont.modifiedGuns.Count != 0)
        {
            ChangeGunInformation ();
            Helpers.DataCont.modifiedGuns.Clear ();
            Helpers.DataCont.gunDataChanged = false;
        }
    }
	void Start () 
	{

        enabled = true;
	}

    /// <summary>
    /// Starts a fresh tracking list; RegenerateData destroys the previous objects before calling
    /// this.
    /// </summary>
    void GenerateInternaly(List<GunClass> gunsAvailable)
    {
        bool activeBoosterExists = false;
        pnlsForZORder = new List<GameObject>();

        for (int i = 0; i < gunsAvailable.Count; i++)
		{
			int ct = 0;
			GunClass gunC = gunsAvailable[i];
            if(gunC.BoostActive)
            {
                activeBoosterExists = true;
            }
			FillDataFromGunClass (gunC);
			ct ++;
		}
        // One time request covers all boosted guns. The main scene asks DfManager, other scenes
        // ask GameManager, and if the needed one is missing no request is made.
        if (activeBoosterExists)
        {
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                DfManager dfMan = FindObjectOfType<DfManager>();
                if(dfMan != null)
                {
                    dfMan.CallGetTimeDate();
                }
            }
            else
            {
                GameManager dfMan = FindObjectOfType<GameManager>();
                if (dfMan != null)
                {
                    dfMan.CallGetTimeDate();
                }
            }
        }
    }

	/// <summary>
	/// Instantiates at this transform's pose, adds to both tracking lists, binds, then reparents.
	/// If the clone has no modelSprite child, the method returns before the icon and scale are set.
	/// </summary>
	public void FillDataFromGunClass(GunClass gunClass)
    {

		GameObject newGunPrefab = (GameObject)Instantiate (modelPrefab, transform.position, transform.rotation);
		newGunPrefab.SetActive (true);
		pnlsForZORder.Add (newGunPrefab.gameObject);

		newGunPrefab.name = gunClass.Name; 
		gunChildren.Add(newGunPrefab.GetComponent<Gun>());

		Gun myGunScript = newGunPrefab.GetComponent<Gun>();
		myGunScript.AwakeCall(gunClass);

		newGunPrefab.transform.parent = transform;
		newGunPrefab.SetActive (true);

		// FindChild looks up a child by name directly under the clone.
		Transform spriteChild = newGunPrefab.transform.FindChild ("modelSprite");
		RawImage spriteImage = null;
		if (spriteChild == null) {
			return;
		}
		spriteImage = spriteChild.GetComponent<RawImage> ();
		// If the icon fails to load as a Texture2D, the RawImage keeps its prefab texture.
		Texture2D img = Resources.Load<Texture2D>(gunClass.PathToIcon);
		if (img != null)
			spriteImage.texture = img; 
		(newGunPrefab.GetComponent<RectTransform>()).localScale = Vector3.one;
    }

    public void SetGunPrefabOnOff(bool onOff)
    {
        foreach (var child in gunChildren)
        {
            child.SetGunPrefabOnOff(onOff);
        }
    }

    /// <summary>
    /// Returns the first Gun whose gunID matches, or null when none does.
    /// </summary>
    public Gun FindGunByID(int id)
    {
        Gun g = gunChildren.FirstOrDefault(gun => gun.gunID == id);
        return g;
    }
    
    /// <summary>
    /// For each boosted gun with a stored end time, parses the response string and passes it to
    /// GunIsInBooster. Boosted guns without an end time are only logged.
    /// </summary>
    public void SetBoosterDataAftherGetTimeResponce(string responce)
    {
        foreach (var item in gunChildren)
        {
            if (item.myGunClass.BoostActive)
            {
                    if (!String.IsNullOrEmpty(item.myGunClass.boostEndTime))
                    {
                        DateTime endTime = Helpers.GetTimeFromString(responce);

                    item.GunIsInBooster(endTime);
                    }
                    else
                    {
                        Debug.Log("item.myGunClass.boostEndTime !!!!!!");
                    }
            }
        }
    }


    /// <summary>
    /// Destroy takes effect at the end of the frame, so old and new objects coexist briefly.
    /// gunChildren is cleared here too, so FindGunByID sees only the new set.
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

    /// <summary>
    /// Destroy is deferred, so childCount does not shrink during the loop and every child is
    /// reached.
    /// </summary>
    void DestroyAllGunsInScroller()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Compares every Gun with every queued record by ID. If a record's ID appears twice, it is
    /// applied twice and the last one wins.
    /// </summary>
    void ChangeGunInformation()
    {
        for (int i = 0; i < gunChildren.Count; i++)
        {
            Gun go = gunChildren[i];
            for (int j = 0; j < Helpers.DataCont.modifiedGuns.Count; j++)
            {
                GunClass gc = Helpers.DataCont.modifiedGuns[j];
                if (go.myGunClass.ID == gc.ID)
                {
                    go.AwakeCall(gc);
                }
            }
        }
    }
}

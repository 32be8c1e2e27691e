/*
 * Runs a loading screen that persists across scene loads as a single instance. StartSplash picks a
 * splash texture, records the level in Constants and fills the recommended-weapon slots with up to
 * three random guns matched to the map size. It then starts StartAsync, which loads the scene by
 * build index and drives an optional progress slider and label. Half a second after the load,
 * StartLevel marks GameManager as joined, reuses the splash texture on its game-over panel and
 * hides the screen until the next StartSplash.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using Random = UnityEngine.Random;

[System.Serializable]
public class SplashScreen : MonoBehaviour
{
    public string[] allSplashes = { "Table/splash_fin", "Table/splash_02_fin" };
    private int current = -1;
    private AsyncOperation async;
    public TextMeshProUGUI splashText;
    public TextMeshProUGUI lblProgress;
    public RawImage splash;
    public RawImage[] gunImages;
    public TextMeshProUGUI[] gunNames;
    public List<int> weponsForSmallMap;
    public List<int> weponsForMediumMap;
    public List<int> weponsForLargeMap;
    public List<int> weponsForExtraLargeMap;

    private Slider slProgress;

    public bool hasSlider;
    public bool hasText;
    public bool moreSplashes;
    private Texture splashImage;
    public static SplashScreen _splashInstance;

    void Awake()
    {
        // A second instance destroys its parent object. The return is needed because Destroy takes
        // effect only at the end of the frame.
        if (_splashInstance && _splashInstance != this)
        {
            Destroy(transform.parent.gameObject);
            return;
        }
        else
            _splashInstance = this;

        // The parent is kept across scene loads, so the same screen is reused for every level
        // change.
        DontDestroyOnLoad(transform.parent.gameObject);


        // The shared data container must exist before HighlightedWeapons and StartSplash read from
        // it.
        LoadDataFromGameBank();

        // These ID lists replace any values set in the inspector.
        weponsForSmallMap = new List<int>() { 2, 8, 9, 10, 11, 12, 13 };
        weponsForMediumMap = new List<int>() { 2, 8, 9, 10, 11, 12, 13 };
        weponsForLargeMap = new List<int>() { 11, 35, 46, 68, 20 };
        weponsForExtraLargeMap = new List<int>() { 54, 23, 36, 47, 21 };


        if (hasSlider)
        {
            slProgress = transform.Find("slProgress").GetComponent<Slider>();

            // A value of 0 is below the minimum of 1, so the slider rests at its minimum.
            slProgress.minValue = 1;
            slProgress.maxValue = 100;
            slProgress.value = 0;
        }
    }

    /// <summary>
    /// Level 0 is skipped. Map sizes 1 to 4 each select a weapon ID list, and any other size uses
    /// the extra-large list. Guns are collected in list order, and an ID with no matching available
    /// gun adds nothing.
    /// </summary>
    public void HighlightedWeapons(int level)
    {
        if (level == 0) return;

        var mapSize = Helpers.DataCont.GetMeMapSizeForCurrentMap(level);
        List<GunClass> showGuns = new List<GunClass>();

        switch (mapSize)
        {
            case 1:

                for (int i = 0; i < weponsForSmallMap.Count; i++)
                {
                    for (int j = 0; j < Helpers.DataCont.allGunsAvailable.Count; j++)
                    {
                        if (Helpers.DataCont.allGunsAvailable[j].ID == weponsForSmallMap[i])
                        {

                            showGuns.Add(Helpers.DataCont.allGunsAvailable[j]);
                        }
                    }
                }
                break;

            case 2:

                for (int i = 0; i < weponsForMediumMap.Count; i++)
                {
                    for (int j = 0; j < Helpers.DataCont.allGunsAvailable.Count; j++)
                    {
                        if (Helpers.DataCont.allGunsAvailable[j].ID == weponsForMediumMap[i])
                        {

                            showGuns.Add(Helpers.DataCont.allGunsAvailable[j]);
                        }
                    }
                }
                break;

            case 3:

                for (int i = 0; i < weponsForLargeMap.Count; i++)
                {
                    for (int j = 0; j < Helpers.DataCont.allGunsAvailable.Count; j++)
                    {
                        if (Helpers.DataCont.allGunsAvailable[j].ID == weponsForLargeMap[i])
                        {

                            showGuns.Add(Helpers.DataCont.allGunsAvailable[j]);
                        }
                    }
                }
                break;

            case 4:

                for (int i = 0; i < weponsForExtraLargeMap.Count; i++)
                {
                    for (int j = 0; j < Helpers.DataCont.allGunsAvailable.Count; j++)
                    {
                        if (Helpers.DataCont.allGunsAvailable[j].ID == weponsForExtraLargeMap[i])
                        {
                            showGuns.Add(Helpers.DataCont.allGunsAvailable[j]);
                        }
                    }
                }
                break;
            default:

                for (int i = 0; i < weponsForExtraLargeMap.Count; i++)
                {
                    for (int j = 0; j < Helpers.DataCont.allGunsAvailable.Count; j++)
                    {
                        if (Helpers.DataCont.allGunsAvailable[j].ID == weponsForExtraLargeMap[i])
                        {
                            showGuns.Add(Helpers.DataCont.allGunsAvailable[j]);
                        }
                    }
                }
                break;
        }

        CheckIfRecomendedGunsExist(showGuns);
    }

    private void CheckIfRecomendedGunsExist(List<GunClass> recomendedGuns)
    {
        // When no gun matched, every available gun becomes a candidate.
        if (recomendedGuns.Count == 0)
        {
            recomendedGuns = Helpers.DataCont.allGunsAvailable;
        }


        SetRandomedGunsOnIcons(recomendedGuns);
    }

    /// <summary>
    /// Draws up to three distinct guns and shows them on the icon and name slots; slots without a
    /// gun are deactivated. With two candidates, the third icon and name are hidden. Hidden slots
    /// are not re-enabled here.
    /// </summary>
    private void SetRandomedGunsOnIcons(List<GunClass> tempGuns)
    {
        List<GunClass> randomedGuns = new List<GunClass>();

        for (int i = 0; i < 3; i++)
        {
            GetRandomGun(tempGuns, ref randomedGuns);
        }


        for (int i = 0; i < gunImages.Length; i++)
        {
            if (i < randomedGuns.Count)
            {
                if (randomedGuns[i] != null)
                {
                    string pathToIcon = randomedGuns[i].PathToIcon;
                    gunImages[i].texture = Resources.Load<Texture2D>(pathToIcon);
                }
                else
                {
                    gunImages[i].gameObject.SetActive(false);
                }

            }
            else
            {
                gunImages[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < gunNames.Length; i++)
        {
            if (i < randomedGuns.Count)
            {
                if (randomedGuns[i] != null)
                {
                    gunNames[i].text = randomedGuns[i].Name;
                }
                else
                {
                    gunNames[i].gameObject.SetActive(false);
                }

            }
            else
            {
                gunNames[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Picks uniformly among the candidates not yet chosen. The int overload of Random.Range
    /// excludes its upper bound, so the index stays inside the list. When every candidate is
    /// already chosen, nothing is added.
    /// </summary>
    private void GetRandomGun(List<GunClass> tempGuns, ref List<GunClass> randomedGuns)
    {
        List<GunClass> randomGuns = new List<GunClass>();

        for (int i = 0; i < tempGuns.Count; i++)
        {
            if (!randomedGuns.Contains(tempGuns[i]))
            {
                randomGuns.Add(tempGuns[i]);
            }
        }

        if (randomGuns.Count > 0)
        {
            int randomId = Random.Range(0, randomGuns.Count);
            randomedGuns.Add(randomGuns[randomId]);
        }
    }

    /// <summary>
    /// Level -1 does nothing, and level 0 keeps the previous splashImage. MapsForGame is indexed
    /// from level 1, so level 1 reads entry 0. The splash texture is assigned only when it is
    /// empty.
    /// </summary>
    public void StartSplash(int level)
    { 
        if (level != -1)
        {

            if (level != 0)
            {

                if (moreSplashes)
                {
                    splashImage = (Texture)Resources.Load(NextFlash(), typeof(Texture));
                }
                else
                {
                    splashImage = (Texture) Resources.Load(
                        Helpers.DataCont.allMapsForGame.MapsForGame[level - 1].TexturePath,
                        typeof (Texture));
                }
            }

            if (splash.texture == null)
            {
                splash.texture = splashImage;
            }

            var mapName = "scena" + level;


            // Stored before the load starts so the loaded scene can read its level number.
            Constants.LEVEL_NUMBER_FROM_SCENES = level;
            HighlightedWeapons(level);

            StartCoroutine(StartAsync(level));
        }
    }

    public void ChangeTexture(int level)
    {
        splash.texture = (Texture)Resources.Load(Helpers.DataCont.GetMeBackgroundForMap(level), typeof(Texture));
        splash.texture = splashImage;
    }

    /// <summary>
    /// Shows the map background, waits one second, then loads the scene whose build index equals
    /// level.
    /// </summary>
    public IEnumerator StartAsync(int level)
    {
        async = new AsyncOperation();

        if (level != 0)
        {
            splash.texture = (Texture)Resources.Load(Helpers.DataCont.GetMeBackgroundForMap(level), typeof(Texture));
        }

        if (hasSlider)
        {
            slProgress.value = 0;
        }

        yield return new WaitForSeconds(1f);

        async = SceneManager.LoadSceneAsync(level);

        while (!async.isDone)
        {
            if (hasSlider)
            {
                if (async != null)
                {
                    if (hasText)
                    {
                        // A progress of 0.45 shows as 45 %.
                        lblProgress.text = Mathf.Round(async.progress * 100) + " %";
                    }

                    slProgress.value = Mathf.Round(async.progress * 100);

                    // Unity holds progress at 0.9 while the scene activates, so the bar is set to
                    // 100 at that point.
                    if (async.progress >= .9f)
                    {
                        slProgress.value = 100;
                    }
                }
            }
            yield return null;
        }
        while (!async.isDone)
        {
            yield return null;
        }

        // StartLevel runs half a second after the load finishes.
        Invoke("StartLevel", .5f);
    }

    /// <summary>
    /// Deactivates the parent instead of destroying it, so the persistent instance stays available
    /// for the next load.
    /// </summary>
    void StartLevel()
    {
        var gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

        if (gManager != null)
        {
            gManager.joined = true;
            gManager.pnlGameOver.Find("Texture Sprite").GetComponent<RawImage>().texture = splash.texture;
        }
        else
        {
            Debug.LogError("nisam nasao gamemanager  !!!!!");
        }

        Resources.UnloadUnusedAssets();

        transform.parent.gameObject.SetActive(false);
    }

    void LoadDataFromGameBank()
    {
        // The container is loaded only once; later calls reuse the static reference.
        if (Helpers.DataCont == null)
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer");
    }

    /// <summary>
    /// Copies the parent's second child camera. The original is moved to the left half of the
    /// screen, and the copy starts at the horizontal midpoint.
    /// </summary>
    void CreateVRCamera()
    {
        Camera original = transform.parent.GetChild(1).GetComponent<Camera>();
        GameObject vrcamera = new GameObject();
        vrcamera.transform.parent = original.transform.parent;
        vrcamera.transform.position = original.gameObject.transform.position;

        vrcamera.AddComponent<Camera>();
        Camera otherCamera = vrcamera.GetComponent<Camera>();
        otherCamera.CopyFrom(original);
        original.rect = new Rect(0.0f, 0.0f, 0.5f, 1.0f);
        otherCamera.rect = new Rect(0.5f, 0.0f, 1f, 1f);
    }

    public void StartVRCamera()
    {
    }

    /// <summary>
    /// Cycles through allSplashes. Since current starts at -1, two entries give indices 0, 1, 0 on
    /// successive calls.
    /// </summary>
    string NextFlash()
    {
        current++;
        if (current >= allSplashes.Length)
            current = 0;

        return allSplashes[current];
    }
}

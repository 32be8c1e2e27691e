/*
 * Turns a button press into a game selection. Start rewires the attached Button to CallMe, which
 * packs the inspector fields into a BlockGame and hands it, together with this binder, to the
 * scene's DfManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockGameBinder : MonoBehaviour
{
    public int gameID;

    public string gameName;

    public string gameDescription;

    public string iTunesStore;

    public string androidBundleStore;

    public Sprite image;

    public bool visible;

    public string url;

    private DfManager dman;

    public void CallMe()
    {
        // Repeats the lookup in case CallMe runs before Start or no manager was found then.
        if (dman == null)
        {
            dman = FindObjectOfType<DfManager>();
        }
        // The ID is always passed as 0, not taken from gameID.
        BlockGame data = new BlockGame(0, gameName, gameDescription, image, visible, iTunesStore, androidBundleStore);
        dman.GameClickHandler(data, this);
    }

    public void OpenURL()
    {
        Application.OpenURL(url);
        UnityEngine.Debug.Log("Opening URL: " + url);
    }

    private void Start()
    {
        dman = FindObjectOfType<DfManager>();
        Button component = GetComponent<Button>();
        component.onClick.RemoveAllListeners();
        component.onClick.AddListener(delegate
        {
            CallMe();
        });
    }
}

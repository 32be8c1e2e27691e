/*
 * Fills one leaderboard row with a map's name, author and votes, and wires its button either to
 * load a saved map or to open the download panel. The caller sets the public fields and then calls
 * PrintInformations, after Awake has found the child labels and button by name. For downloaded
 * maps, the saved entry is looked up by map name in the list serialized under the MyCustomLevels
 * player preference.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class LevelEditorLeaderboardHelper : MonoBehaviour
{
    public string mapName;
	public long id;
	public string authorName;
    public bool downloaded;
	public string votes;
	
	private TextMeshProUGUI lblMapName;
	private TextMeshProUGUI lblAuthorName;
	private Button btnLoadWorld;
	private TextMeshProUGUI lblButtonText;
	private TextMeshProUGUI lblVotes;
    private GameLevelEditor levelManager;
    public Dictionary<string, object> item = new Dictionary<string, object>();
    
    // Use this for initialization
    void Awake()
    {
        levelManager = FindObjectOfType<GameLevelEditor>();

        lblMapName = transform.FindChild("lblMapName").GetComponent<TextMeshProUGUI>();
        lblAuthorName = transform.FindChild("lblAuthorName").GetComponent<TextMeshProUGUI>();

        btnLoadWorld = transform.FindChild("btnLoadWorld").GetComponent<Button>();
        lblButtonText = btnLoadWorld.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
		lblVotes = transform.FindChild("lblVotes").GetComponent<TextMeshProUGUI>();
	}

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PrintInformations()
    {
        lblMapName.text = mapName;
		lblAuthorName.text = authorName;
		lblVotes.text = votes;

		if (levelManager == null)
        {
            levelManager = FindObjectOfType<GameLevelEditor>();
        }

        if (downloaded)
        {
            // The sprite comes from the editor's buttonsImages dictionary by key, so the load and
            // download keys must both exist there.
            btnLoadWorld.GetComponent<Image>().sprite = levelManager.buttonsImages["load"];
            item = GetMapInfo();

            // If no saved map has this name, no click handler is added and the button does
            // nothing.
            if (item != null)
            {
                btnLoadWorld.onClick.AddListener(() =>
                {
                    levelManager.LoadMap(item);
                });
            }
        }
        else
        {
            btnLoadWorld.GetComponent<Image>().sprite = levelManager.buttonsImages["download"];
            btnLoadWorld.onClick.AddListener(() =>
            {
                levelManager.OpenDownloadMapPanel(id, mapName);
            });
        }
    }

    private Dictionary<string, object> GetMapInfo()
    {
        string mapsJson = PlayerPrefs.GetString("MyCustomLevels");
        List<Dictionary<string, object>> mapData = Helpers.DeserializeBinaryDataFromString<List<Dictionary<string, object>>>(mapsJson);

        // The first entry whose mapName matches is returned. Every entry needs a mapName key, or
        // the dictionary indexer throws.
        foreach (Dictionary<string, object> dic in mapData)
        {
            string savedMapName = dic["mapName"].ToString();
            if (savedMapName == mapName)
            {
                return dic;
            }
        }
        return null;
    }
}

/*
 * Fills a campaign level button from a Node and, when the button is pressed, hands that same Node
 * back to the controller passed to SetData.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class BtnLevelCampaign : MonoBehaviour {

    public TextMeshProUGUI levelName;
    public Image image;
    public GameObject locked;
    [HideInInspector]
    public int levelID;
    private bool unlocked = false;
    LevelCampaignControlGUI lvlControl;
    private Node node;

    public void SetData(Node oneLevel, LevelCampaignControlGUI lvltControl)
    {
        node = oneLevel;
        lvlControl = lvltControl;
        levelName.text = oneLevel.Name;
        image.sprite = Resources.Load(oneLevel.PathIcon, typeof(Sprite)) as Sprite;
        // The lock overlay is shown only while the node is not unlocked.
        locked.SetActive(!oneLevel.Unlocked);
        levelID = oneLevel.ID;
    }
    public void ShowLevel() {
        lvlControl.ShowLevel(node);
    }
}

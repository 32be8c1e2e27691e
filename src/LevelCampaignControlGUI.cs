/*
 * Builds the campaign level-select screen: Start finds the child buttons, orders them by the
 * number in their names and pairs each with the Node at the same index of the campaign list.
 * ShowLevel fills the description panel for a chosen node, and StartLevel passes that node's list
 * index to DfManager.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

public class LevelCampaignControlGUI : MonoBehaviour {

	BtnLevelCampaign[] allLevels;
	DfManager dManager;
	Node oneQuestSelected;


	GameObject pnlDescription;
	TextMeshProUGUI lblDescription;
	Image imgLevel;

	void Start() {
		dManager = FindObjectOfType<DfManager>();

		pnlDescription = transform.Find("pnlDescription").gameObject;
		lblDescription = pnlDescription.transform.Find("lblDescription").GetComponent<TextMeshProUGUI>();
		imgLevel = pnlDescription.transform.Find("imgLevel").GetComponent<Image>();

		TurnNodeOff();

		Dictionary<int, BtnLevelCampaign> temp = new Dictionary<int, BtnLevelCampaign>();

		int numOfChildren = transform.childCount;
		for (int i = 0; i < numOfChildren; i++) {
			// Only active children whose name starts with btnLVL count; a duplicate number makes
			// Dictionary.Add throw.
			if (transform.GetChild(i).gameObject.activeInHierarchy && transform.GetChild (i).name.StartsWith("btnLVL") ) {
				// Drops the six-character btnLVL prefix, so btnLVL3 gives 3.
				string levelID = transform.GetChild (i).name.Remove (0, 6).TrimEnd();
				int id;
				bool isConvertable = int.TryParse (levelID, out id);
				if (isConvertable)
					temp.Add (id, transform.GetChild (i).GetComponent<BtnLevelCampaign> ());
			}
		}

		numOfChildren = temp.Count;
		allLevels = new BtnLevelCampaign[numOfChildren]; 
		foreach (int key in temp.Keys) {
			// Numbers must run from 1 to the button count, since button n goes to slot n-1; a gap
			// or a 0 throws IndexOutOfRangeException.
			allLevels [key - 1] = temp [key];
		}

		SetNodes (Helpers.DataCont.allCampaigne);

    }

	public void SetNodes(List<Node> allNodes) {

		// Nodes and buttons are paired by position, so the counts must match; otherwise no button
		// is set.
		if (allNodes.Count == allLevels.Length) {
			Image imgBackground = transform.GetComponent<Image>();
			imgBackground.sprite = (Sprite)Resources.Load(Helpers.DataCont.campaigneBackground, typeof(Sprite));
			
			for (int i = 0; i < allLevels.Length; i++) {
				allLevels [i].SetData (allNodes [i], this);
			}

		} else {
			Debug.LogError ("number of campaign levels is not correct!!!");
		}
	}

	public void ShowLevel(Node oneQuest) {
		oneQuestSelected = oneQuest;
		lblDescription.text = oneQuestSelected.Decription;
		imgLevel.sprite = (Sprite)Resources.Load(oneQuestSelected.PathIcon, typeof(Sprite));
		pnlDescription.SetActive (true);
	}

	public void TurnNodeOff() {
		pnlDescription.SetActive (false);
	}

	public void StartLevel() {
		// Before any ShowLevel the selection is null, and IndexOf then returns -1 unless the list
		// holds a null.
		dManager.StartCambaignLevel (Helpers.DataCont.allCampaigne.IndexOf(oneQuestSelected));
	}
}

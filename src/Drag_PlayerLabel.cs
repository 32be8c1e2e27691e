/*
 * Holds a draggable player entry's display name, its text label, a network player number and
 * whether it may be destroyed.
 */
using Selrivio.Boards;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Drag_PlayerLabel : MonoBehaviour {

	public string lblPlayerName;
	public TextMeshProUGUI _label;
	private GameManager gManager;
	[HideInInspector]
	public int netPlayer;

	public bool canDestroy = true; //default value is true.

    public void SetPlayerName(GameManager agameManager, string playerName, int aNetPlayer)
    {
    }
}

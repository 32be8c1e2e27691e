using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One item of a room list: shows the room's name and players, and a click joins the room.
/// </summary>
public class Room : MonoBehaviour
{
	public HostData hostData;

	public void SetHostData(HostData data)
	{
		hostData = data;
		// playerLimit counts the connections besides the room's server.
		GetComponentInChildren<TextMeshProUGUI>().text = data.gameName + "  " + data.connectedPlayers + "/" + (data.playerLimit + 1);
		GetComponentInChildren<Button>().onClick.AddListener(JoinRoom);
	}

	/// <summary>In the level editor JoinTeam joins and starts the match; elsewhere the room is joined through ServerControl.</summary>
	public void JoinRoom()
	{
		if (hostData == null)
		{
			return;
		}
		GameLevelEditor editor = FindObjectOfType<GameLevelEditor>();
		if (editor != null)
		{
			editor.JoinTeam(hostData);
		}
		else
		{
			ServerControl.instance.SetHostData(hostData);
		}
	}
}

/*
 * Keeps one shared on-screen label, found when Start runs, that static calls show with a dragged
 * player's name and hide again; Show and Hide need Start to have run first.
 */
using UnityEngine;
using TMPro;
using Selrivio.Boards;

public class Drag_Cursor : MonoBehaviour {

    private static TextMeshProUGUI _label;

    // Use this for initialization
    public void Start()
    {
        _label = this.GetComponent<TextMeshProUGUI>();
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame	
    public void Update()
    {
        if (_label.gameObject.activeSelf)
            SetPosition(Input.mousePosition);
    }

	public static void Show(Drag_PlayerLabel item, Vector2 Position )
	{
		SetPosition (Position);
        _label.gameObject.SetActive(true);
        _label.text = item.lblPlayerName;
	}

	public static void Hide()
	{
        _label.gameObject.SetActive(false);
	}

	public static void SetPosition(Vector2 position)
	{
	}
}

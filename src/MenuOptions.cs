/*
 * Turns the in-game chat on or off and stores the choice in the PlayerPrefs key "Chat", where 1
 * means on and 0 means off. Setting ShowChat updates the button label, shows or hides the chat
 * container, send button and text box, and notifies ServerControl when chat is switched on.
 * Single-player always forces chat off.
 */
using SimpleJSON;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuOptions : MonoBehaviour
{
    public GameObject con;
    public Button btnChatShowHide;
    public Button btnSend;
    public TMP_InputField tbChat;

    private int showChat = 0;
    public int ShowChat
    {
        get
        {
            // The getter rereads PlayerPrefs each time and ignores the field, so it reflects the
            // last saved value.
            showChat = PlayerPrefs.GetInt("Chat", 0);
            return showChat;
        }
        set
        {
            showChat = value;

            if (tbChat == null)
            {
                // The text box is found by path on first use if it was not assigned.
                tbChat = transform.Find("TextPanel/TextBox").GetComponent<TMP_InputField>();
            }

            if (showChat == 1)
            {
                btnChatShowHide.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().text = "ON";
                // ServerControl is told only when chat turns on; turning it off does not notify
                // it.
                ServerControl netController = FindObjectOfType(typeof(ServerControl)) as ServerControl;
                netController.ShowChat();
                con.SetActive(true);
                btnSend.gameObject.SetActive(true);
                tbChat.gameObject.SetActive(true);
                PlayerPrefs.SetInt("Chat", 1);
            }
            else
            {
                btnChatShowHide.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().text = "OFF";

                con.SetActive(false);
                btnSend.gameObject.SetActive(false);
                tbChat.gameObject.SetActive(false);
                PlayerPrefs.SetInt("Chat", 0);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        CheckChat();
    }
    
    public void CheckChat()
    {
        if (Constants.IS_SINGLE_PLAYER)
        {
            ShowChat = 0;
            return;
        }

        // On first run there is no key, so the default 0 is saved without updating the UI.
        if (PlayerPrefs.HasKey("Chat"))
        {
            ShowChat = PlayerPrefs.GetInt("Chat");
        }
        else
        {
            PlayerPrefs.SetInt("Chat", ShowChat);
        }
    }

    public void ChatActivated(object sender, EventArgs args)
    {

    }

    public void Show()
    {
        if (Constants.IS_SINGLE_PLAYER)
        {
            ShowChat = 0;
            return;
        }

        // Flips the saved state and logs a matching GameAnalytics design event.
        if (ShowChat == 1)
        {
            ShowChat = 0;
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI:InGame:Chat Button InGame off");
        }
        else
        {
            ShowChat = 1;
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI:InGame:Chat Button InGame on");
        }
    }
}

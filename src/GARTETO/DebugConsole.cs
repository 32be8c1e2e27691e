/*
 * Shows Unity's log stream in an on-screen console. DebugConsoleNative is a single instance that
 * survives scene loads. In Awake it finds its UI by fixed child names, subscribes Log to
 * Application.logMessageReceived and pools copies of the container's first child. Each log takes a
 * pooled row whose DebugConsoleLog sets the colour by severity, and clicking the row shows the
 * full text with its stack trace. Filter buttons flip a flag per severity and FiltersChanged
 * re-applies them. Warnings start hidden, and opening the console pauses game time. PackageInfo is
 * a plain serializable record.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

namespace GARTETO
{
    [System.Serializable]
    public class PackageInfo
    {
        public int id;
        public string name;
        public string path;
        public bool unlocked;
    }
}

/// <summary>
/// Sits on each pooled console row. It holds the one-line preview shown in the list and the full
/// text, with stack trace, shown in the detail pane.
/// </summary>
public class DebugConsoleLog : MonoBehaviour
{
    private TextMeshProUGUI myText;
    private string previewText;
    public string PreviewText {
        get { return previewText; }
        // The colour comes from logType at the moment of assignment, so logType must be set before
        // PreviewText. Log keeps this order.
        set {
            previewText = value;
            if (myText == null)
            {
                // The row's text is taken from its first child and is found once, on first
                // assignment.
                myText = transform.GetChild(0).GetComponent<TextMeshProUGUI>();
            }
            switch (logType)
            {
                case DebugConsoleNative.DebugType.Log:
                    myText.color = Color.white;
                    break;
                case DebugConsoleNative.DebugType.Warning:
                    myText.color = Color.yellow;
                    break;
                case DebugConsoleNative.DebugType.Error:
                    myText.color = Color.red;
                    break;
            }

            myText.text = previewText;

        }
    }
    public string fullText;
    public DebugConsoleNative.DebugType logType;
}

public class DebugConsoleNative : MonoBehaviour
{
    public enum DebugType { Log, Warning, Error};

    private GameObject panel;
    private Transform container;
    private Button toggle, clear;
    private GameObject prefab;
    private bool showLogs = true, showWarnings = true, showErrors = true;
    private bool pauseOnConsoleOpen = true;

    /// <summary>
    /// pool holds every row object. allLogs holds only the rows created by Log, so filters and the
    /// detail pane affect only those rows.
    /// </summary>
    private List<GameObject> pool;
    public static DebugConsoleNative instance;
    private List<DebugConsoleLog> allLogs;
    private TextMeshProUGUI moreInfoText;
    private Button btnToggleLog, btnToggleWarning, btnToggleError;

    /// <summary>
    /// A later copy destroys its own GameObject and returns before subscribing. This leaves exactly
    /// one handler on the log stream.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            if (instance != this)
            {
                Destroy(gameObject);
            }
            return;
        }

        // The component is passed rather than gameObject. Unity keeps the root object it belongs
        // to across scene loads.
        DontDestroyOnLoad(this);

        allLogs = new List<DebugConsoleLog>();

        Application.logMessageReceived += Log;

        // These child names must match the hierarchy exactly. Find returns null for a missing
        // name, and GetComponent on it then throws.
        toggle = transform.Find("Toggle").GetComponent<Button>();
        clear = transform.Find("Clear").GetComponent<Button>();
        panel = transform.Find("Panel").gameObject;
        container = panel.transform.Find("Console/Container");
        btnToggleLog = panel.transform.Find("btnLog").GetComponent<Button>();
        btnToggleWarning = panel.transform.Find("btnWarning").GetComponent<Button>();
        btnToggleError = panel.transform.Find("btnError").GetComponent<Button>();

        // The container's first child is the template that Pool copies.
        prefab = container.transform.GetChild(0).gameObject;

        moreInfoText = panel.transform.Find("MoreInfo/LogDetailed").GetComponent<TextMeshProUGUI>();
        moreInfoText.text = string.Empty;

        if (toggle != null)
        {
            // Clearing first leaves exactly one handler, even if listeners were also set in the
            // inspector.
            toggle.onClick.RemoveAllListeners();
            toggle.onClick.AddListener(delegate { ToggleConsole(); });
        }

        if (clear != null)
        {
            clear.onClick.RemoveAllListeners();
            clear.onClick.AddListener(delegate { Clear(); });
        }

        if (btnToggleLog != null)
        {
            btnToggleLog.onClick.RemoveAllListeners();
            btnToggleLog.onClick.AddListener(delegate {
                showLogs = !showLogs;
                FiltersChanged();
                
                Image img = btnToggleLog.GetComponent<Image>();
                // Full alpha marks a severity as shown and half alpha marks it as hidden.
                if (showLogs) img.color = new Color(img.color.r, img.color.g, img.color.b, 1);
                else img.color = new Color(img.color.r, img.color.g, img.color.b, 0.5f);
            });
        }

        if (btnToggleWarning != null)
        {
            btnToggleWarning.onClick.RemoveAllListeners();
            btnToggleWarning.onClick.AddListener(delegate {
                showWarnings = !showWarnings;
                FiltersChanged();

                Image img = btnToggleWarning.GetComponent<Image>();
                if (showWarnings) img.color = new Color(img.color.r, img.color.g, img.color.b, 1);
                else img.color = new Color(img.color.r, img.color.g, img.color.b, 0.5f);
            });
        }

        if (btnToggleError != null)
        {
            btnToggleError.onClick.RemoveAllListeners();
            btnToggleError.onClick.AddListener(delegate {
                showErrors = !showErrors;
                FiltersChanged();

                Image img = btnToggleError.GetComponent<Image>();
                if (showErrors) img.color = new Color(img.color.r, img.color.g, img.color.b, 1);
                else img.color = new Color(img.color.r, img.color.g, img.color.b, 0.5f);
            });
        }

        // Warnings start hidden with a dimmed button. Because the listener flips the flag, the
        // first click shows them.
        Image tempImg = btnToggleWarning.GetComponent<Image>();
        tempImg.color = new Color(tempImg.color.r, tempImg.color.g, tempImg.color.b, 0.5f);
        showWarnings = false;

        panel.SetActive(false);

        Pool();
    }

    /// <summary>
    /// Messages from AddUserLog get the "[usr]" prefix and are coloured directly. They are never
    /// added to allLogs, so filter toggles and the detail pane leave them alone.
    /// </summary>
    public void AddLog(string text, DebugType t)
    {
        TextMeshProUGUI m = GetItem().GetComponent<TextMeshProUGUI>();
        m.text = "[usr] " + text;

        switch (t)
        {
            case DebugType.Log:
                m.color = Color.white;
                break;
            case DebugType.Warning:
                m.color = Color.yellow;
                break;
            case DebugType.Error:
                m.color = Color.red;
                break;
        }

        m.transform.SetSiblingIndex(panel.transform.childCount - 1);
    }

    /// <summary>
    /// Closing sets timeScale to 1, whatever it was before the console opened.
    /// </summary>
    void ToggleConsole()
    {
        if (panel.activeInHierarchy)
        {
            panel.SetActive(false);

            if (pauseOnConsoleOpen)
            {
                Time.timeScale = 1;
            }
        }
        else
        {
            panel.SetActive(true);

            if (pauseOnConsoleOpen)
            {
                Time.timeScale = 0;
            }
        }
    }

    /// <summary>
    /// This matches the Application.logMessageReceived callback. Exceptions count as errors. A row
    /// under a disabled filter is deactivated at once but still goes into allLogs, so turning the
    /// filter on later shows it.
    /// </summary>
    public void Log(string logString, string stackTrace, LogType type)
    {
        DebugConsoleLog log = GetItem().GetComponent<DebugConsoleLog>();
        Button btn = log.GetComponent<Button>();

        switch (type)
        {
            case LogType.Error:
                log.logType = DebugType.Error;
                if (!showErrors) { log.gameObject.SetActive(false); }
                break;
            case LogType.Exception:
                log.logType = DebugType.Error;
                if (!showErrors) { log.gameObject.SetActive(false); }
                break;
            case LogType.Warning:
                log.logType = DebugType.Warning;
                if (!showWarnings) { log.gameObject.SetActive(false); }
                break;
            case LogType.Log:
                log.logType = DebugType.Log;
                if (!showLogs) { log.gameObject.SetActive(false); }
                break;
        }

        log.PreviewText = "[dbg] " + logString;
        log.fullText = "[dbg] " + logString + " [stack] " + stackTrace;

        // Rows are reused from the pool, so the old click handler is removed. A click then opens
        // this entry rather than an earlier one.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(delegate { LogShowMoreInfo(log); });

        allLogs.Add(log);
        // Moving the row to the end of the container puts the newest entry at the bottom.
        log.transform.SetSiblingIndex(container.childCount - 1);
    }


    void Pool()
    {
        pool = new List<GameObject>();
        // The pool is filled from prefab under container with a count of 100.
        Helpers.Pool(prefab, container, ref pool, 100);
    }

    GameObject GetItem()
    {
        return Helpers.GetFromPool(prefab, container, ref pool);
    }

    /// <summary>
    /// Replacing allLogs means later filter changes skip every entry cleared here.
    /// </summary>
    void Clear()
    {
        allLogs = new List<DebugConsoleLog>();
        Helpers.ClearPool(pool);
    }

    /// <summary>
    /// This is a static entry point for game code. It does nothing until a console's Awake has set
    /// instance.
    /// </summary>
    public static void AddUserLog(string text, DebugType t)
    {
        if (instance != null)
        {
            instance.AddLog(text, t);
        }
    }

    /// <summary>
    /// Shown rows are moved to the end in allLogs order, so they keep their arrival order. For
    /// example, with allLogs [log A, warning B, log C], turning warnings on moves A, then B, then C
    /// to the end, and the list reads A, B, C.
    /// </summary>
    void FiltersChanged()
    {
        for (int i = 0; i < allLogs.Count; i++)
        {
            if (allLogs[i].logType == DebugType.Log)
            {
                if (showLogs)
                {
                    allLogs[i].gameObject.SetActive(true);
                    allLogs[i].transform.SetSiblingIndex(container.childCount - 1);
                }
                else
                {
                    allLogs[i].gameObject.SetActive(false);
                }
            }

            if (allLogs[i].logType == DebugType.Warning)
            {
                if (showWarnings)
                {
                    allLogs[i].gameObject.SetActive(true);
                    allLogs[i].transform.SetSiblingIndex(container.childCount - 1);
                }
                else
                {
                    allLogs[i].gameObject.SetActive(false);
                }
            }

            if (allLogs[i].logType == DebugType.Error)
            {
                if (showErrors)
                {
                    allLogs[i].gameObject.SetActive(true);
                    allLogs[i].transform.SetSiblingIndex(container.childCount - 1);
                }
                else
                {
                    allLogs[i].gameObject.SetActive(false);
                }
            }

        }
    }

    /// <summary>
    /// The detail pane uses the same severity colour as the row.
    /// </summary>
    void LogShowMoreInfo(DebugConsoleLog log)
    {
        moreInfoText.text = log.fullText;
        switch (log.logType)
        {
            case DebugType.Log:
                moreInfoText.color = Color.white;
                break;
            case DebugType.Warning:
                moreInfoText.color = Color.yellow;
                break;
            case DebugType.Error:
                moreInfoText.color = Color.red;
                break;
        }
    }
}

/*
 * Drives one quest log panel on its own GameObject. Data comes in through SetCollectableValues,
 * which parses a collectable's semicolon-separated Info string, or through one of the SetValues
 * overloads. EnableQuestLogPanel then looks up the child panel for the current QuestLogType and
 * shows it. Report-style quests can split their text into pages on '|' and reveal them one click
 * at a time, while safe quests hand an image list to a SafeController. While a panel is open,
 * shooting is disabled and the cursor unlocked; the report, safe and hand-game setups also set
 * Constants.PAUSED, and closing reverses all of these. Finishing a quest goes through
 * ShowHideBtnClose(true), which reports the collectable to the CampaignManager, so
 * SetCollectableValues must have run first.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class GuiQuestLogManager : MonoBehaviour {

    /// <summary>
    /// Set by Init and cleared by OnDisable; Awake runs Init only while it is false, but
    /// EnableQuestLogPanel and SetCollectableValues call Init regardless.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// Selects which child panel Init looks up and which setup or hide branch runs; guiChange
    /// shares the report panel through Init's default branch.
    /// </summary>
    public QuestLogType questLogType;

    /// <summary>
    /// This component's own transform; activating or deactivating its GameObject shows or hides the
    /// whole log.
    /// </summary>
    private Transform questPanelContainer;
    private Button btnClose;

    // Report log
    private GameObject pnlReport;
    private TextMeshProUGUI lblTitle;
    private TextMeshProUGUI lblDesc;
    private Button btnNextPage;
    private Image profileImage;

    /// <summary>
    /// Title, description, image resource path and paging flag are filled by SetValues or
    /// SetCollectableValues before EnableQuestLogPanel copies them into the labels.
    /// </summary>
    [HideInInspector]
    public string questTitle;
    [HideInInspector]
    public string questDesc;
    [HideInInspector]
    public string imageProfilePath;
    [HideInInspector]
    public bool hasMorePage = false;

    /// <summary>
    /// Pages of questDesc split on '|'; pageCounter is the index of the page most recently reached.
    /// </summary>
    private List<string> questDescList;
    private int pageCounter = 0;

    // Puzzle panel
    private GameObject pnlPuzzle;

    // Safe type panel
    private GameObject pnlSafe;

    /// <summary>
    /// Image paths split on '|' plus their base path, both handed to the SafeController by
    /// SetupSafePanel.
    /// </summary>
    private List<string> questImagesList;
    private string baseImagePath;

    // Hand Game type panel
    private GameObject pnlHandGame;

    // MultiSafe panel
    private GameObject pnlMultiSafe;

    // Type of collectable
    private Collectable currentCollectable;
    /// <summary>
    /// Found lazily in SetCollectableValues and used by ShowHideBtnClose(true) to report
    /// currentCollectable as completed.
    /// </summary>
    private CampaignManager cMAnager;



    /// <summary>
    /// Runs once when the component wakes: builds references if needed, wires paging when the
    /// current values ask for it, and hooks the close button.
    /// </summary>
    private void Awake()
    {
        if (!isInit)
        {
            Init();
        }

        if (hasMorePage)
        {
            btnNextPage.onClick.RemoveAllListeners();
            btnNextPage.onClick.AddListener(ShowNextPage);
        }
        else
        {
            pageCounter = 0;
            if (btnNextPage != null)
            {
                btnNextPage.onClick.RemoveAllListeners();
            }
        }

        // The lambda reads questLogType when clicked, not when added, so the close button hides
        // whichever panel type is current at that moment.
        btnClose.onClick.AddListener(() =>
        {
            HideQuestPanel(questLogType);
        });

    }

    /// <summary>
    /// Looks up child objects by name under this transform; a missing name makes Find return null
    /// and the following GetComponent call throw. Puzzle and puzzleImage find only the close
    /// button, and guiChange, like any unlisted type, takes the report lookups.
    /// </summary>
    private void Init()
    {
        // Container
        questPanelContainer = this.transform;
        btnClose = questPanelContainer.Find("btnClose").GetComponent<Button>();

        switch (questLogType)
        {
            case QuestLogType.report:
                pnlReport = transform.Find("pnlReport").gameObject;
                lblTitle = pnlReport.transform.Find("lblTitle").GetComponent<TextMeshProUGUI>();
                lblDesc = pnlReport.transform.Find("lblDesc").GetComponent<TextMeshProUGUI>();
                btnNextPage = pnlReport.transform.Find("btnNextPage").GetComponent<Button>();
                profileImage = pnlReport.transform.Find("Image").GetComponent<Image>();
                break;

            case QuestLogType.puzzle:
                break;

            case QuestLogType.safe:
                pnlSafe = transform.Find("pnlSafe").gameObject;
                lblTitle = pnlSafe.transform.Find("lblTitle").GetComponent<TextMeshProUGUI>();
                lblDesc = pnlSafe.transform.Find("lblDesc").GetComponent<TextMeshProUGUI>();
                break;

            case QuestLogType.puzzleImage:
                break;

            case QuestLogType.handGame:
                pnlHandGame = transform.Find("pnlHandGame").gameObject;
                lblTitle = pnlHandGame.transform.Find("lblTitle").GetComponent<TextMeshProUGUI>();
                lblDesc = pnlHandGame.transform.Find("lblDesc").GetComponent<TextMeshProUGUI>();
                break;

            case QuestLogType.multiSafe:
                pnlMultiSafe = transform.Find("pnlMultiSafe").gameObject;
                lblTitle = pnlMultiSafe.transform.Find("lblTitle").GetComponent<TextMeshProUGUI>();
                lblDesc = pnlMultiSafe.transform.Find("lblDesc").GetComponent<TextMeshProUGUI>();
                break;

            default:
                pnlReport = transform.Find("pnlReport").gameObject;
                lblTitle = pnlReport.transform.Find("lblTitle").GetComponent<TextMeshProUGUI>();
                lblDesc = pnlReport.transform.Find("lblDesc").GetComponent<TextMeshProUGUI>();
                btnNextPage = pnlReport.transform.Find("btnNextPage").GetComponent<Button>();
                profileImage = pnlReport.transform.Find("Image").GetComponent<Image>();
                break;
        }

        isInit = true;

        // Init leaves the log hidden until a setup method reactivates it; when the object was
        // active, this deactivation runs OnDisable, which sets isInit back to false.
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        isInit = false;
    }

    /// <summary>
    /// Needs values from SetValues or SetCollectableValues first; it re-runs Init so references
    /// match the current type, writes title and description, then lets the type's setup method show
    /// the panel.
    /// </summary>
    public void EnableQuestLogPanel()
    {
        Init();
        lblTitle.text = questTitle;
        lblDesc.text = questDesc;

        switch (questLogType)
        {
            case QuestLogType.report:
                PopulateReportPanel();
                break;

            case QuestLogType.puzzle:
                break;

            case QuestLogType.safe:
                SetupSafePanel();
                break;

            case QuestLogType.puzzleImage:
                break;

            case QuestLogType.handGame:
                SetupHandGamePanel();
                break;

            case QuestLogType.multiSafe:
                SetupMultiSafeGame();
                break;

            case QuestLogType.guiChange:
                PopulateReportPanel();
                break;

            default:
                break;
        }

        // Applied after every branch, including types whose setup leaves shooting and the cursor
        // alone, such as multiSafe.
        Constants.CAN_SHOOT = false;
        Screen.lockCursor = false;
    }

    /// <summary>
    /// Hides the given type's panel and the container, then hands control back to the game by
    /// clearing PAUSED, locking the cursor and re-enabling shooting.
    /// </summary>
    private void HideQuestPanel(QuestLogType type)
    {
        switch (type)
        {
            case QuestLogType.report:
                pnlReport.SetActive(false);
                break;

            case QuestLogType.puzzle:
                break;

            case QuestLogType.safe:
                pnlSafe.SetActive(false);
                break;

            case QuestLogType.multiSafe:
                pnlMultiSafe.SetActive(false);
                break;


            case QuestLogType.handGame:
                pnlHandGame.SetActive(false);
                break;

            case QuestLogType.guiChange:
                pnlReport.SetActive(false);
                break;

            default:
                break;
        }

        questPanelContainer.gameObject.SetActive(false);
        Constants.PAUSED = false;
        Screen.lockCursor = true;
        Constants.CAN_SHOOT = true;
    }

    /// <summary>
    /// Shows and hides the close button when finishing the Quest
    /// </summary>
    /// <param name="show"></param>
    public void ShowHideBtnClose(bool show)
    {
        btnClose.gameObject.SetActive(show);

        // Showing the close button marks the quest finished: the collectable is reported as
        // completed, paging is reset and its listeners removed so further clicks do nothing, and a
        // safe quest closes its panel at once.
        if (show)
        {
            cMAnager.CollectableIsNowCompleted(currentCollectable);
            pageCounter = 0;
            if (btnNextPage != null)
            {
                btnNextPage.onClick.RemoveAllListeners();
            }

            switch (currentCollectable.QuestType)
            {
                case QuestLogType.report:
                    break;

                case QuestLogType.puzzle:
                    break;

                case QuestLogType.safe:
                    SetupSafePanelOff();
                    break;

                case QuestLogType.puzzleImage:
                    break;

                case QuestLogType.handGame:
                    break;

                default:
                    break;
            }

            // Cleared after reporting, so a later call with true needs SetCollectableValues to run
            // again first.
            currentCollectable = null;
        }
    }

    /// <summary>
    /// Keeps every segment, so 'A|B|C' gives three entries and a string without '|' gives a
    /// one-item list.
    /// </summary>
    private List<string> ConvertStringToList(string text)
    {
        List<string> desc = text.Split('|').ToList();

        return desc;
    }

    /// <summary>
    /// Overload for report-style quests; imagePath is a Resources path, and an empty one hides the
    /// profile image.
    /// </summary>
    public void SetValues(QuestLogType type, string title, string desc, bool hasMorePage, string imagePath = "")
    {
        questLogType = type;
        questTitle = title;
        questDesc = desc;
        this.hasMorePage = hasMorePage;
        imageProfilePath = imagePath;
    }


    #region ReportPanel

    /// <summary>
    /// With one page the full description is shown and the quest completes immediately; with
    /// several, the first page is shown and the close button waits until ShowNextPage reaches the
    /// last page.
    /// </summary>
    private void PopulateReportPanel()
    {
        // Disable shooting
        Constants.CAN_SHOOT = false;
        Constants.PAUSED = true;
        Screen.lockCursor = false;

        if (!hasMorePage)
        {
            pageCounter = 0;
            btnNextPage.onClick.RemoveAllListeners();
            btnNextPage.gameObject.SetActive(false);
            lblDesc.text = questDesc;
            ShowHideBtnClose(true);
        }
        else
        {
            btnNextPage.onClick.RemoveAllListeners();
            btnNextPage.onClick.AddListener(ShowNextPage);
            if (questDescList == null)
            {
                questDescList = new List<string>();
            }

            btnNextPage.gameObject.SetActive(true);
            ShowHideBtnClose(false);
            questDescList = ConvertStringToList(questDesc);
            pageCounter = 0;
            // Overwrites the full description EnableQuestLogPanel wrote, so only the first page
            // shows at first.
            lblDesc.text = questDescList[pageCounter];
        }

        if (!string.IsNullOrEmpty(imageProfilePath))
        {
            // Resources.Load returns null for a path it cannot find, leaving the image shown with
            // no sprite.
            Sprite tSprite = Resources.Load<Sprite>(imageProfilePath);
            profileImage.sprite = tSprite;
            profileImage.gameObject.SetActive(true);
        }
        else
        {
            profileImage.gameObject.SetActive(false);
        }

        questPanelContainer.gameObject.SetActive(true);
        pnlReport.SetActive(true);
    }

    /// <summary>
    /// Advances one page per click. With pages 'A|B|C', the first click moves to index 1 and keeps
    /// close hidden because 2 &gt; 1; the second reaches index 2, the last, so close is shown, the
    /// collectable completed and the button hidden.
    /// </summary>
    private void ShowNextPage()
    {
        pageCounter++;

        if (questDescList.Count - 1 > pageCounter)
        {
            ShowHideBtnClose(false);
        }
        else
        {
            ShowHideBtnClose(true);
            btnNextPage.gameObject.SetActive(false);
        }


        // Text is appended on a new line beneath what is already shown, so earlier pages stay
        // visible.
        string tLblText = lblDesc.text;
        tLblText = tLblText + "\n" + questDescList[pageCounter];
        lblDesc.text = tLblText;
    }

    #endregion


    #region SafePanel

    /// <summary>
    /// Overload for safe quests; imagesPath is a '|'-separated list, split here, that the
    /// SafeController later receives together with baseImagePath.
    /// </summary>
    public void SetValues(QuestLogType type, string title, string desc, string baseImagePath, string imagesPath)
    {
        questLogType = type;
        questTitle = title;
        questDesc = desc;
        this.baseImagePath = baseImagePath;
        this.questImagesList = ConvertStringToList(imagesPath);
    }

    /// <summary>
    /// Parses Info as fields separated by ';'. Field 0 is always the description. Report and
    /// guiChange expect 'text;true;path', with a flag bool.Parse accepts and a Resources image
    /// path, while safe expects 'text;basePath;img1|img2'. Too few fields throws
    /// IndexOutOfRangeException, and any other flag text throws FormatException.
    /// </summary>
    public void SetCollectableValues(Collectable tCurrentCollectable)
    {
        if (cMAnager == null)
        {
            cMAnager = FindObjectOfType<CampaignManager>();
        }

        currentCollectable = tCurrentCollectable;
        questLogType = currentCollectable.QuestType;
        // Runs after questLogType is set, so Init looks up this collectable's panel.
        Init();
        string[] info = currentCollectable.Info.Split(';');

        questLogType = currentCollectable.QuestType;
        questTitle = currentCollectable.Name;
        questDesc = info[0];

        switch (currentCollectable.QuestType)
        {
            case QuestLogType.report:
                hasMorePage = bool.Parse(info[1]);
                imageProfilePath = info[2];
                break;

            case QuestLogType.puzzle:
                break;

            case QuestLogType.safe:
                baseImagePath = info[1];
                questImagesList = ConvertStringToList(info[2]);
                break;

            case QuestLogType.puzzleImage:
                break;

            case QuestLogType.handGame:
                break;

            case QuestLogType.guiChange:
                hasMorePage = bool.Parse(info[1]);
                imageProfilePath = info[2];
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Opens the log with the safe panel and passes it the image list and base path stored earlier.
    /// </summary>
    private void SetupSafePanel()
    {
        // Container
        questPanelContainer.gameObject.SetActive(true);

        // Disable shooting
        Constants.CAN_SHOOT = false;
        Constants.PAUSED = true;
        Screen.lockCursor = false;

        SafeController sc = pnlSafe.transform.Find("Safe").GetComponent<SafeController>();
        sc.imagesPath = questImagesList;
        sc.baseImagePath = baseImagePath;
        pnlSafe.SetActive(true);
    }

    /// <summary>
    /// Called from ShowHideBtnClose when a safe quest completes, closing the log without the close
    /// button and restoring game control.
    /// </summary>
    private void SetupSafePanelOff()
    {
        questPanelContainer.gameObject.SetActive(false);

        Constants.CAN_SHOOT = true;
        Constants.PAUSED = false;
        Screen.lockCursor = true;

        pnlSafe.SetActive(false);
    }

    #endregion

    #region handGamePanel

    /// <summary>
    /// Overload for hand-game quests, which need only a title and description.
    /// </summary>
    public void SetValues(QuestLogType type, string title, string desc)
    {
        questLogType = type;
        questTitle = title;
        questDesc = desc;
    }

    /// <summary>
    /// Shows the hand-game panel and pauses the game like the other setup methods.
    /// </summary>
    private void SetupHandGamePanel()
    {
        // Container
        questPanelContainer.gameObject.SetActive(true);

        // Disable shooting
        Constants.CAN_SHOOT = false;
        Constants.PAUSED = true;
        Screen.lockCursor = false;

        DotsController dc = pnlHandGame.transform.Find("pnlDots").GetComponent<DotsController>();

        pnlHandGame.SetActive(true);
    }

    #endregion


    /// <summary>
    /// Only activates the container and the multi-safe panel; it sets no pause or shooting flags
    /// itself, so EnableQuestLogPanel's later changes to shooting and the cursor are the only ones
    /// applied.
    /// </summary>
    private void SetupMultiSafeGame()
    {
        // Container
        questPanelContainer.gameObject.SetActive(true);

        pnlMultiSafe.SetActive(true);
    }
}

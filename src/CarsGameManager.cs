/*
 * Runs the car-race menu and in-race HUD. Init locates panels, buttons and labels by child name,
 * wires their clicks (some straight to Generator), loads the coin balance and sets up the virtual
 * input axes. Generator calls back into this class: SetupBeforeRace when the race begins,
 * UpdatePlayerLBStatus and PickUpNotification during it, and RaceFinished at the end. The control
 * mode picked with the toggle button decides which HUD widgets show and how the shared "Vertical"
 * and "Horizontal" virtual axes are driven. Coins, play counts, the demo flag and the gyroscope
 * flag are kept in PlayerPrefs.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class CarsGameManager : MonoBehaviour
{
	/// <summary>
	/// Control modes; ToggleControls steps through them in the order Wheel, Tilt, Arrows and then
	/// back to Wheel.
	/// </summary>
	private enum ControlSettings
	{
		Wheel,
		Tilt,
		Arrows
	}

	/// <summary>
	/// When set in the Inspector, Start wipes all PlayerPrefs before Init reads them, so coins
	/// restart at 20 and play counts reset.
	/// </summary>
	public bool DeletePlayerPrefs;

	private Generator generator;
	private GameObject CameraMain;

	private CarsAudioManager audioManager;

	private GameObject pnlMain, pnlHud, pnlOptions;
	[HideInInspector] public Transform coverflowCars;
	private Button btnStart, btnQuit, btnOptionsFromMain, btnMainFromOptions, toggleControls;
	private Button Accelerator, Brake, btnRestart;
	private Scrollbar sldDriveingWheel;
	private Button btnBoost; 

	private TextMeshProUGUI lblLaps, lblPosition, lblCoins;	
	[HideInInspector] public TextMeshProUGUI lblNotification;

	private ControlSettings currentControls;
	private UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.VirtualAxis v_Axis, h_Axis;
	private bool autoAccelerate, braking;
	private GameObject goLeft, goRight;
	/// <summary>
	/// Number of Restart presses allowed before the demo flag is written; Init sets it to 3, or to
	/// 2 if the flag already exists.
	/// </summary>
	private int freeTimesForPlayCarsGame;
	private int coins;
	/// <summary>
	/// Both accessors rewrite the coin label, and the setter also saves the value, so every += on
	/// Coins updates the label and PlayerPrefs together.
	/// </summary>
	public int Coins
	{
		get
		{
			lblCoins.text = coins + " Coins";
			return coins;
		}
		set
		{
			coins = value;
			PlayerPrefs.SetInt("Coins", coins);
			lblCoins.text = coins + " Coins";
		}
	}

	private void Start ()
	{
		if(DeletePlayerPrefs)
			PlayerPrefs.DeleteAll();
		// Init runs in Start, so Generator's Awake has already loaded its own references when the
		// button listeners below are bound to it.
		Init();
	}

	private void Init () 
	{
		generator = FindObjectOfType<Generator>();

		audioManager = transform.GetComponent<CarsAudioManager>();

		pnlMain = transform.FindChild("pnlMain").gameObject;
		pnlHud = transform.FindChild("pnlHud").gameObject;
		pnlOptions = transform.FindChild("pnlOptions").gameObject;
		coverflowCars = pnlMain.transform.Find("CarsContainer/CarsContainerChild/Cars");
		CameraMain = transform.FindChild("CameraMain").gameObject;

		btnStart = pnlMain.transform.FindChild("btnStart").GetComponent<Button>();
		btnQuit = pnlMain.transform.FindChild("btnQuit").GetComponent<Button>();
		toggleControls = pnlMain.transform.Find("btnToggleControls").GetComponent<Button>();
		btnOptionsFromMain = pnlMain.transform.FindChild("btnOptionsFromMain").GetComponent<Button>();
		btnMainFromOptions = pnlOptions.transform.FindChild("btnMainFromOptions").GetComponent<Button>();

		sldDriveingWheel = pnlHud.transform.FindChild("sldDriveingWheel").GetComponent<Scrollbar>();
		btnRestart = pnlHud.transform.FindChild("btnRestart").GetComponent<Button>();
		Accelerator = pnlHud.transform.FindChild("Accelerator").GetComponent<Button>();
		Brake = pnlHud.transform.FindChild("Brake").GetComponent<Button>();
		btnBoost = pnlHud.transform.FindChild("btnBoost").GetComponent<Button>();

		lblLaps = pnlHud.transform.FindChild("lblLaps").GetComponent<TextMeshProUGUI>();
		lblPosition = pnlHud.transform.FindChild("lblPosition").GetComponent<TextMeshProUGUI>();
		lblNotification = pnlHud.transform.FindChild("lblNotification").GetComponent<TextMeshProUGUI>();
		lblCoins = pnlMain.transform.FindChild("lblCoins").GetComponent<TextMeshProUGUI>();

		// Start and Boost call Generator directly; its Start method ignores extra clicks while a
		// race is being set up.
		btnStart.onClick.AddListener(generator.GeneratorStartRace);
		btnQuit.onClick.AddListener(QuitToMain);
		btnOptionsFromMain.onClick.AddListener(OptionsFromMain);
		btnMainFromOptions.onClick.AddListener(MainFromOptions);
		toggleControls.onClick.AddListener(() => { ToggleControls(); });
		btnRestart.onClick.AddListener(Restart);
		btnBoost.onClick.AddListener(generator.UseBoost);

		pnlHud.SetActive(false);
		pnlOptions.SetActive(false);

		GridChildrenScaler gridScaler = coverflowCars.GetComponent<GridChildrenScaler>();
		gridScaler.enabled = true;

		// A first run with no saved key begins with 20 coins; going through the setter saves that
		// value right away.
		if(PlayerPrefs.HasKey("Coins"))
		{
			Coins = PlayerPrefs.GetInt("Coins");
		}
		else
		{
			Coins = 20;
		}

		// This must come before ToggleControls, because ChangeCurrentControlSettings writes to
		// v_Axis and would fail if the axis were still unassigned.
		GetReferencesForPCControls ();

		goLeft = pnlHud.transform.Find("goLeft").gameObject;
		goRight = pnlHud.transform.Find("goRight").gameObject;
		// ToggleControls advances the mode before applying it, so starting from Wheel leaves the
		// game in Tilt mode, with the gyroscope flag set to 1 and the wheel slider hidden.
		currentControls = ControlSettings.Wheel; 
		ToggleControls ();

		if(PlayerPrefs.HasKey("DemoCarsIsOver"))
		{
			freeTimesForPlayCarsGame = 2; 
		}
		else
		{
			freeTimesForPlayCarsGame = 3; 
		}
	}

	public void ChangeUiColor(Color selectedColor)
	{
		Accelerator.GetComponent<Image>().color = selectedColor;
		Brake.GetComponent<Image>().color = selectedColor;
		btnRestart.GetComponent<Image>().color = selectedColor;
		sldDriveingWheel.GetComponent<Image> ().color = selectedColor;
	}

	/// <summary>
	/// Restart leaves the scene, and how it does so depends on the "battlecall_cars" key: a value
	/// of 1 reloads this race scene without counting the play, and any other value counts the play
	/// and loads scene 0.
	/// </summary>
	private void Restart ()
	{
		if(PlayerPrefs.GetInt("battlecall_cars") == 1) //launch from BC_Lite -> we give unlimited plays
		{
			audioManager.PlayEffect("buttonClick");
			SceneManager.LoadScene("CarsScene1");
		}
		else //launched from kids interface -> the play counts towards the free plays
		{
			// Example: with freeTimesForPlayCarsGame = 3, the third counted restart makes
			// timesPlayed 3, and "DemoCarsIsOver" is set to 1.
			int timesPlayed = PlayerPrefs.GetInt("TimesPlayedCarsGame");
			timesPlayed += 1;
			PlayerPrefs.SetInt("TimesPlayedCarsGame", timesPlayed);
			if(timesPlayed >= freeTimesForPlayCarsGame)
			{
				PlayerPrefs.SetInt("DemoCarsIsOver", 1);
			}

			audioManager.PlayEffect("buttonClick");
			SceneManager.LoadScene(0);
		}
	}

	/// <summary>
	/// Called with the player's lap and leaderboard place. A lap equal to Constants.LAPSCOUNT is
	/// not written, so the lap label keeps its last value while the position label still updates.
	/// </summary>
	public void UpdatePlayerLBStatus (int lap, int position)
	{
		int exceedLap = Constants.LAPSCOUNT;
		
		if(lap != exceedLap)
		{
			// The total shown is LAPSCOUNT - 1, so the lap counter's top displayed value matches
			// that total.
			lblLaps.text = "Laps: " + lap + "/" + (Constants.LAPSCOUNT - 1);
		}

		lblPosition.text = "Position: " + position;
	}

	/// <summary>
	/// Plays the pickup sound and sets the boost button icon to match the pickup. PickUpType.None
	/// hides the button after the check below has shown it.
	/// </summary>
	public void PickUpNotification (PickUpType pickUpType)
	{
		audioManager.PlayEffect("pickupClip");

		if(!btnBoost.gameObject.activeSelf)
			btnBoost.gameObject.SetActive(true);
		
		switch (pickUpType) 
		{
			case PickUpType.None:
				btnBoost.gameObject.SetActive(false);
				break;
			case PickUpType.SpeedBoost:
				btnBoost.GetComponent<Image>().sprite = Resources.Load<Sprite> ("CarsMod/Textures/BoostTextures/ic_speed_boost");
				break;
		   	case PickUpType.OilSlip:
				btnBoost.GetComponent<Image>().sprite = Resources.Load<Sprite> ("CarsMod/Textures/BoostTextures/ic_oil");
				break;
			case PickUpType.Tesla:
				btnBoost.GetComponent<Image>().sprite = Resources.Load<Sprite> ("CarsMod/Textures/BoostTextures/ic_tesla");
				break;
			case PickUpType.Freeze:
				btnBoost.GetComponent<Image>().sprite = Resources.Load<Sprite> ("CarsMod/Textures/BoostTextures/ic_freeze");
				break;
			case PickUpType.Missile:
				btnBoost.GetComponent<Image>().sprite = Resources.Load<Sprite> ("CarsMod/Textures/BoostTextures/ic_missile");
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Pays out for the player's final place (1st +5, 2nd +3, 3rd +1, any other place nothing)
	/// through Coins, which also saves the total. It then hides the driving and lap/position HUD so
	/// only the notification stays visible.
	/// </summary>
	public void RaceFinished (int positionOnLB)
	{
		string result = string.Empty;
		switch (positionOnLB) 
		{

			case 1:
				Coins += 5;
				result = "You finised " + positionOnLB + " st! You earned 5 Coins!";
				break;
			case 2:
				Coins += 3;
				result = "You finised " + positionOnLB + " nd! You earned 3 Coins!";
				break;
			case 3:
				Coins += 1;
				result = "You finised " + positionOnLB + " rd! You earned 1 Coin!";
				break;
			default:
				result = "You finised " + positionOnLB + " th!";
				break;
		}

		lblNotification.text = result;

		// Only these widgets are hidden; the restart button and the notification label stay on
		// screen after the race.
		Accelerator.gameObject.SetActive(false);
		Brake.gameObject.SetActive(false);
		btnBoost.gameObject.SetActive(false);
		sldDriveingWheel.gameObject.SetActive(false);
		lblLaps.gameObject.SetActive(false);
		lblPosition.gameObject.SetActive(false);

	}

	private void QuitToMain ()
	{
		audioManager.PlayEffect("buttonClick");
		SceneManager.LoadScene(0);
	}

	private void OptionsFromMain ()
	{
		audioManager.PlayEffect("buttonClick");
		pnlMain.SetActive(false);
		pnlOptions.SetActive(true);
	}

	private void MainFromOptions ()
	{
		audioManager.PlayEffect("buttonClick");
		pnlOptions.SetActive(false);
		pnlMain.SetActive(true);
	}

	//used by Generator receive selected car by the player 
	public int SetupBeforeRace()
	{
		// ScrollRectSnap's index starts at 0, so adding 1 gives the 1-based car number that
		// Generator.ChooseCar maps to a color, e.g. index 0 gives 1 for "Yellow".
		int positionOfSelectedCar = coverflowCars.parent.GetComponent<ScrollRectSnap>().currentSelectedIndex + 1;

		// The menu camera is switched off here, and the menu and options panels are swapped for
		// the HUD before the player car is spawned.
		CameraMain.SetActive(false);

		pnlMain.SetActive(false);
		pnlOptions.SetActive(false);
		pnlHud.SetActive(true);

		return positionOfSelectedCar;
	}

	/// <summary>
	/// Reuses any "Vertical" or "Horizontal" axis already registered with
	/// CrossPlatformInputManager. Otherwise it creates and registers one, so a scene reload does
	/// not register the same axis name twice.
	/// </summary>
	private void GetReferencesForPCControls()
	{
		// create the axes based on how they're set up in your CrossPlatformInputManager

		// using the new virtual axes and buttons API
		if(!CrossPlatformInputManager.AxisExists("Vertical"))
		{
			v_Axis = new CrossPlatformInputManager.VirtualAxis("Vertical");
			CrossPlatformInputManager.RegisterVirtualAxis(v_Axis);

		}
		else
		{
			v_Axis = CrossPlatformInputManager.VirtualAxisReference("Vertical");
		}
		
		if(!CrossPlatformInputManager.AxisExists("Horizontal"))
		{
			h_Axis = new CrossPlatformInputManager.VirtualAxis("Horizontal");
			CrossPlatformInputManager.RegisterVirtualAxis(h_Axis);
		}
		else
		{
			h_Axis = CrossPlatformInputManager.VirtualAxisReference("Horizontal");
		}
	}

	/// <summary>
	/// Only in Arrows mode does this drive throttle each frame, pushing v_Axis toward 1, or toward
	/// -1 while braking. A step of 100 * deltaTime is about 1.67 at 60 fps, so the value reaches
	/// its target within a frame.
	/// </summary>
	private void Update()
	{
		if(autoAccelerate)
		{
			if(!braking)
				v_Axis.Update(Mathf.MoveTowards(v_Axis.GetValue, 1, 100 * Time.deltaTime));
			else
				v_Axis.Update(Mathf.MoveTowards(v_Axis.GetValue, -1, 100 * Time.deltaTime));
		}
	}

	/// <summary>
	/// Each call moves steering 10 * deltaTime toward -1; at 60 fps that is about 0.17, so it takes
	/// about six calls to turn fully from center.
	/// </summary>
	public void GoLeft()
	{
		h_Axis.Update(Mathf.MoveTowards(h_Axis.GetValue, -1, 10 * Time.deltaTime));
	}

	public void GoRight()
	{
		h_Axis.Update(Mathf.MoveTowards(h_Axis.GetValue, 1, 10 * Time.deltaTime));
	}

	/// <summary>
	/// Recenters steering with the faster 100 * deltaTime step, so releasing a direction snaps back
	/// to straight almost at once.
	/// </summary>
	public void ResetSteering()
	{
		h_Axis.Update(Mathf.MoveTowards(h_Axis.GetValue, 0, 100 * Time.deltaTime));
	}

	/// <summary>
	/// The braking flag only has an effect in Arrows mode, where Update reads it to reverse the
	/// throttle target.
	/// </summary>
	public void StartBraking()
	{
		braking = true;
	}

	public void StopBraking()
	{
		braking = false;
	}

	/// <summary>
	/// Advances to the next mode, rotates the toggle button's icon to show it, and applies the mode
	/// through ChangeCurrentControlSettings.
	/// </summary>
	private void ToggleControls ()
	{
		switch (currentControls) 
		{

			case ControlSettings.Wheel:
				currentControls = ControlSettings.Tilt;
				toggleControls.transform.localEulerAngles = new Vector3 (0, 0, -45);
				break;

			case ControlSettings.Tilt:
				currentControls = ControlSettings.Arrows;
				toggleControls.transform.localEulerAngles = new Vector3 (0, 0, -135);
				break;

			case ControlSettings.Arrows:
				currentControls = ControlSettings.Wheel;
				toggleControls.transform.localEulerAngles = new Vector3 (0, 0, 45);
				break;
			default:
				break;
		}

		ChangeCurrentControlSettings ();
	}

	/// <summary>
	/// Applies the current mode: it sets autoAccelerate, shows or hides the accelerator, arrow and
	/// wheel widgets, and stores the "Gyroscope" flag (1 only for Tilt). It also plays the click
	/// sound, including the call made from Init.
	/// </summary>
	private void ChangeCurrentControlSettings ()
	{
		audioManager.PlayEffect("buttonClick");
		if(!PlayerPrefs.HasKey("Gyroscope"))
		{
			PlayerPrefs.SetInt("Gyroscope", 0); 
		}

		switch (currentControls) 
		{

			case ControlSettings.Wheel:
				autoAccelerate = false;
				Accelerator.gameObject.SetActive (true);
				goLeft.SetActive (false);
				goRight.SetActive (false);
				sldDriveingWheel.gameObject.SetActive (true); 
				PlayerPrefs.SetInt("Gyroscope", 0); 
				v_Axis.Update(0f); //this is to prevent a bug which allows the car to accelerate without pressing the ui accelerator
				break;

			case ControlSettings.Tilt:
				autoAccelerate = false;
				Accelerator.gameObject.SetActive (true);
				goLeft.SetActive (false);
				goRight.SetActive (false);
				sldDriveingWheel.gameObject.SetActive (false);
				PlayerPrefs.SetInt("Gyroscope", 1); 
				v_Axis.Update(0f); //this is to prevent a bug which allows the car to accelerate without pressing the ui accelerator
				break;

			// v_Axis is not zeroed here, because Update takes over throttle in this mode.
			case ControlSettings.Arrows:
				autoAccelerate = true;
				Accelerator.gameObject.SetActive (false);
				goLeft.SetActive (true);
				goRight.SetActive (true);
				sldDriveingWheel.gameObject.SetActive (false);
				PlayerPrefs.SetInt("Gyroscope", 0); 

				break;
			default:
				break;
		}
	}
}

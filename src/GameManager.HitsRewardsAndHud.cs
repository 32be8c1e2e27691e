/*
 * Runs the in-match side of the local player. It turns the yaw difference between shooter and
 * victim into one of eight hit directions, and it gates firing through the shared
 * Constants.CAN_SHOOT flag, with ShootOver called after most changes to it. Reloads, weapon swaps
 * and ammo readouts run on delayed Invoke calls. The HUD, options, shop, coins and weapons panels
 * are switched along with Constants.PAUSED and the player's movement control. At match end it
 * counts kills per weapon, grants random XP to the gun with the most kills and animates the gain.
 * It also sends scores, counts play time and keeps the inventory in PlayerPrefs. Timers and
 * coroutines are started by method name, so renaming those methods silently breaks them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.IO;
using GameAnalyticsSDK;
using MiniJSON;
using P31RestKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using TMPro;



public partial class GameManager : MonoBehaviour
{
	public int GetHited(Transform myCamera, Transform hitedMan)
	{
		// 4 is also the result for a difference from 359.9 up to 360, which no branch below
		// matches.
		int hitPos = 4;
		// Unity's eulerAngles lie in 0 to under 360, so the difference is wrapped into that range
		// and falls into one of eight 45-degree sectors centred on multiples of 45. Example:
		// camera yaw 10 and victim yaw 200 give -190, which wraps to 170 and lands in 157.5–202.5,
		// so the result is 0.
		float angleOO = (myCamera.eulerAngles.y - hitedMan.eulerAngles.y);

		if (angleOO < 0)
			angleOO = 360.0f + angleOO;

		// SO THIS CAN BE SEEN AS 8 different blocks.
		if (angleOO >= 22.5f && angleOO < 67.5f)
		{
			hitPos = 5;
		}
		else if (angleOO >= 67.5f && angleOO < 112.5f)
		{
			hitPos = 6;
		}
		else if (angleOO >= 112.5f && angleOO < 157.5f)
		{
			hitPos = 7;
		}
		else if (angleOO >= 157.5 && angleOO < 202.5f)
		{
			hitPos = 0;
		}
		else if (angleOO >= 202.5f && angleOO < 247.5f)
		{
			hitPos = 1;
		}
		else if (angleOO >= 247.5f && angleOO < 292.5f)
		{
			hitPos = 2;
		}
		else if (angleOO >= 292.5f && angleOO < 337.5f)
		{
			hitPos = 3;
		}
		else if ((angleOO >= 337.5f && angleOO < 359.9f) || (angleOO >= 0 && angleOO < 22.5f))
		{
			hitPos = 4;
		}

		return hitPos;
	}

	/// <summary>
	/// The effect index goes to HitEvent's subscribers. The hit sound plays only when at least one
	/// subscriber is attached.
	/// </summary>
	public void ShowHitedEffect(int effectOnScreen)
	{
		if (HitEvent != null)
		{
			HitEvent(effectOnScreen);
			CameraAudio.PlayReciveHit();
		}
	}

	public void CallCanShootFromCharacter()
	{
		// NowCanShoot runs gunSelected.Pause seconds later, looked up by its name.
		Invoke("NowCanShoot", gunSelected.Pause);
	}

	public void AutomaticShootFromCharacter()
    {
		Constants.CAN_SHOOT = true;
		ShootOver();
		// Re-arms firing, then schedules Shoot after the gun's pause. StopShoot cancels this
		// pending call by the same name.
		Invoke("Shoot", gunSelected.Pause);
	}

	//called from character after pause
	public void NowCanShoot()
	{
		Constants.CAN_SHOOT = true;
		// Most changes of Constants.CAN_SHOOT in this class are followed by ShootOver, so new code
		// that flips the flag should call it as well.
		ShootOver();
	}

	//called from gamemanager.shoot()
	public void CallCanShootAfterReload()
	{
		// A half-second route to the reload finish. ReloadWeapon itself schedules
		// CanShootAfterReload after one second.
		Invoke("CanShootAfterReload", 0.5f);
	}

	public void CanShootAfterReload()
	{
		Constants.CAN_SHOOT = true;
		ShootOver();

		// The flag is re-armed before this check, so firing is restored even when no gun is
		// selected.
		if (gunSelected == null) {
			return;
		}

		if (gunSelected.Type == GunType.Sniper)
        {
			if (gunSelected.BulletsNow > 0)
			{
				ShowOptics();
			}
			else
            {
				//first bullet
				if (gunSelected.BulletsMax > 1)
                {
					gunSelected.BulletsNow = 1;
					gunSelected.BulletsMax = (gunSelected.BulletsMax - 1);
                }
                else
                {
					gunSelected.BulletsNow = gunSelected.BulletsMax;
					gunSelected.BulletsMax = 0;
				}
				ShowOptics();
			}
		}
        else
        {
			if(gunSelected.BulletsMax > 0)
            {
				// Other guns fill the clip from the reserve. Example with a 30-round clip: now 3
				// and reserve 40 give pom 43, so 30/13; now 3 and reserve 10 give 13, which is
				// under 30, so 13/0. A gun with no reserve is left unchanged.
				int pom = (gunSelected.BulletsNow + gunSelected.BulletsMax);
				if(pom >= gunSelected.BulletsInClip)
                {
					gunSelected.BulletsNow = gunSelected.BulletsInClip;
					gunSelected.BulletsMax = pom - gunSelected.BulletsInClip;
                }
                else
                {
					gunSelected.BulletsNow += gunSelected.BulletsMax;
					gunSelected.BulletsMax = 0;
                }
            }
        }
		// The parameterless ShowBullets also re-arms firing whenever any ammo is left.
		ShowBullets();
	}

	public void ShowOptics()
	{
		// The optic opens only when SniperZoom is set. inSniperZoom tracks the state, and
		// camOptions switches aim sensitivity along with it.
		if (SniperZoom)
		{
			character.VisionControls(true);
			inSniperZoom = true;
			camOptions.SniperSensitivity(true);
		}
	}

	public void HideSniper()
	{
		// IsSniperVisible closes the zoom and returns nothing.
		IsSniperVisible();
	}
	/// <summary>
	/// Shows the bullet count of the selected gun.
	/// </summary>
	/// <param name="gunNameStatic">Gun name static.</param>
	public void ShowBullets(string gunNameStatic)
    {
			if (gunSelected.NameStatic == gunNameStatic)
            {
				lblItemName.text = gunSelected.BulletsNow + "/" + gunSelected.BulletsMax;
			}
			if (gunSelected.BulletsNow > 0 || gunSelected.BulletsMax > 0)
			{
				lblItemName.text = gunSelected.BulletsNow + "/" + gunSelected.BulletsMax;
				btnFullAmmo.gameObject.SetActive(false);
				character.RefreshWeaponSound();
			}
			else
			{
				lblItemName.text = "Out of ammo!";

				// Out of ammo: this overload does not activate the refill button. It clears the
				// tween's subscribers first so repeated calls cannot stack handlers, then adds one
				// handler that resets the button image to opaque white when the tween ends.
				BGTween tweenImage = btnFullAmmo.GetComponent<BGTween>();

				tweenImage.ClearAllEventSubscribers();

				tweenImage.onTweenFinished += delegate

				{
					btnFullAmmo.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				};
			}
		
	}

    /// <summary>
    /// Shows the bullet count of the selected gun.
    /// </summary>
    public void ShowBullets()
    {

			// Any round in the clip or in the reserve counts as armed. The label shows now/reserve
			// (for example 12/60), the refill button hides, and firing is re-armed, so this
			// delayed call also ends the reload lock.
			if (gunSelected.BulletsNow > 0 || gunSelected.BulletsMax > 0)
			{
				lblItemName.text = gunSelected.BulletsNow + "/" + gunSelected.BulletsMax;
				btnFullAmmo.gameObject.SetActive(false);
				character.RefreshWeaponSound();
				Constants.CAN_SHOOT = true;
				ShootOver();
			}
			else
			{
				lblItemName.text = "Out of ammo!";
				// At 0/0 firing is not re-armed here; the refill button is offered instead.
				btnFullAmmo.gameObject.SetActive(true);

			}
		
	}
	//returns true if sniper is visible.

	public bool IsSniperVisibleForSparkle()
    {
		// activeInHierarchy is false whenever the sniper object or any of its parents is inactive.
		return sniper.gameObject.activeInHierarchy;
	}

	private void IsSniperVisible()
    {
		if (SniperZoom)
		{
			character.VisionControls(false);
			inSniperZoom = false;
			camOptions.SniperSensitivity(false);
		}
	}

	public void ReloadWeapon()
	{
		// There is nothing to do when the clip is already full (for example 30 of a 30-round clip)
		// or the reserve is 0.
		if (gunSelected.BulletsNow == gunSelected.BulletsInClip || gunSelected.BulletsMax <= 0)
			return;

		// Firing stays locked during the reload. Both delayed calls below release it after one
		// second.
		Constants.CAN_SHOOT = false;
		ShootOver();
		//if sniper neutralize zoom view
		IsSniperVisible();

		lblItemName.text = "RELOADING";

		character.ReloadWeapon();
		character.RefreshWeaponSound();

		// A pending ShowBullets from a weapon change is cancelled, so the label keeps RELOADING
		// until this call's refresh runs.
		CancelInvoke("ShowBullets");
		StartReloadAnim();
		Invoke("ShowBullets", 1);
		Invoke("CanShootAfterReload", 1);
	}


	public void StopShoot()
    {
        // While firing is locked, for example during a reload or with the weapons panel open, a
        // release does nothing and any pending Shoot stays scheduled.
        if (!Constants.CAN_SHOOT)
            return;
		if (gunSelected != null)
		{
            if (gunSelected.Type == GunType.MachineGun)
            {
                character.StopWeaponAudioFromGM();
            }
            accDirection = true;
			if (gunSelected.BulletsNow > 0)
            {
                // Only a gun with rounds left has a Shoot to cancel. accDirection is set for any
                // gun.
                CancelInvoke("Shoot");
            }
			//reset provere da vec puca
			Constants.CAN_SHOOT = true;

            BtnAttackReleased(false);
		}
	}

	public void ChangeWeapon()
	{
		// In hide and seek mode the weapon never changes here.
		if (Constants.GAMEMODE == ModType.HnS)
			return;
		//neutralize zoom in function
		IsSniperVisible();

		Constants.CAN_SHOOT = true;

		ShootOver();
		if (gunSelected.Type == GunType.Sniper)
		{
			btnSniper.gameObject.SetActive(true);
		}
		else
		{
			btnSniper.gameObject.SetActive(false);
		}
		// The reload button is hidden for rocket launchers, bombs, knives and the sniper whose
		// NameStatic is AWP.
		if (gunSelected.Type == GunType.RocketLauncher || gunSelected.Type == GunType.Bomb || (gunSelected.Type == GunType.Sniper && gunSelected.NameStatic == "AWP") || gunSelected.Type == GunType.Knife)
		{
			btnReload.gameObject.SetActive(false);
		}
		else
		{
			btnReload.gameObject.SetActive(true);
		}

		ChangeCrosshairFromWeaponType();

		character.ChangeWeapon(gunSelected);
		CancelInvoke("ShowBullets");
		// The ammo label refreshes half a second after character.ChangeWeapon. Any earlier pending
		// refresh is cancelled first, so only one runs.
		Invoke("ShowBullets", 0.5f);

		//reset accuracy and shot
		accuracyIncrementor = 0.0f;
		// Spread starts over for the new weapon.
		accuracyOn = false;
	}

    public void RewardKills()
    {
        // The scene's Shop is looked up on every reward. There must be one, because
        // FindObjectOfType gives null otherwise and the next line would throw.
        Shop shop = (Shop)FindObjectOfType(typeof(Shop));

        shop.Crystals += Constants.REWARD_FOR_KILLS;

        character.RefreshWeaponSound();
    }


	public void RewardVictorious()
	{
		Notification("You are the best player!");

		Shop shop = (Shop)FindObjectOfType(typeof(Shop));

		shop.Crystals += Constants.REWARD_VICTORIOUS;

		character.RefreshWeaponSound();
	}

	public void RewardVictoriousTeam()
	{
		Notification("You team is Victorious!");

		Shop shop = (Shop)FindObjectOfType(typeof(Shop));

		shop.Crystals += Constants.REWARD_VICTORIOUS_TEAM;

		character.RefreshWeaponSound();
	}
	//ovo je ako se baci na mapi
	public void BombFlashbang()
    {

    }


	public void MenuOptionsShow()
	{
		// Opening options pauses the match and takes movement away from the player.
		pnlMenuOptions.gameObject.SetActive(true);
		pnlHud.gameObject.SetActive(false);
		Constants.PAUSED = true;
		character.PlayerMotor.canControl = false;
		HideNotificationOnDisable();

        GameAnalytics.NewDesignEvent("UI:InGame:Settings InGame");

    }

    public void MenuOptionsHide()
	{
		pnlMenuOptions.gameObject.SetActive(false);
		pnlHud.gameObject.SetActive(true);
		character.ReturnFromOptions();
		Constants.PAUSED = false;
		// In hide and seek mode, movement comes back only if the countdown is over. In every other
		// mode it always comes back.
		if (Constants.GAMEMODE == ModType.HnS)
        {
			if (!inCountDown)
				character.PlayerMotor.canControl = true;
		}
        else
			character.PlayerMotor.canControl = true;
	}

	public void WeaponsFromHud()
	{
		// Each call flips the weapons panel. Opening it locks both movement and firing; closing it
		// restores both.
		if (!weaponsActive)
		{
			GameAnalytics.NewDesignEvent("UI:InGame:Weapons button Ingame");
			spnlWeapons.gameObject.SetActive(true);
			weaponsActive = true;
			character.PlayerMotor.canControl = false;

			Constants.CAN_SHOOT = false;
			ShootOver();
		}
		else
		{
			spnlWeapons.gameObject.SetActive(false);
			weaponsActive = false;
			character.PlayerMotor.canControl = true;

			Constants.CAN_SHOOT = true;
			ShootOver();
		}


	}
	//called from shop close btn
	public void ShopHide()
	{
		// Unlike HudFromShop, this also returns the character from options and clears PAUSED.
		pnlShop.gameObject.SetActive(false);
		scrollerGuns.SetGunPrefabOnOff(false);
		pnlHud.gameObject.SetActive(true);
		character.ReturnFromOptions();
		Constants.PAUSED = false;
		inShop = false;
	}
	//called from button shop in hud
	public void ShopShow()
	{
		pnlShop.gameObject.SetActive(true);
		// The gun preview in scrollerGuns is switched on and off together with the shop panel
		// every time.
		scrollerGuns.SetGunPrefabOnOff(true);
		pnlHud.gameObject.SetActive(false);
		pnlMenuOptions.gameObject.SetActive(false);
		pnlDeathMatch.SetActive(false);
		Constants.PAUSED = false;
		inShop = true;
	}
	//first call in coins first call to show all coins
	public void CoinsFromHud()
	{
		pnlHud.gameObject.SetActive(false);
		pnlCoins.gameObject.SetActive(true);
		pnlCoinsScroller.enabled = true;
		// Only one back button is shown, which records that the coins panel was opened from the
		// HUD. CoinsFromShop shows the other one.
		btnBackShopFromCoins.gameObject.SetActive(false);
		btnBackHudFromCoins.gameObject.SetActive(true);

		Constants.PAUSED = true;
		inCoins = true;

		btnCoins.GetComponent<BGTween>().Stop();

        GameAnalytics.NewDesignEvent("UI:Menu:IAP:IAP_dugme_main");

    }

	public void HudFromCoins()
	{
		pnlCoins.gameObject.SetActive(false);
		pnlHud.gameObject.SetActive(true);
		Constants.PAUSED = false;
		inCoins = false;
	}

	#region GO TO SHOP FROM HUD OR FROM COINS CUZ WE COME FROM AND BACK
	/// <summary>
	/// These transitions leave Constants.PAUSED as it is.
	/// </summary>
	public void HudFromShop()
	{
		inShop = false;
		pnlShop.gameObject.SetActive(false);
		scrollerGuns.SetGunPrefabOnOff(false);
		pnlHud.gameObject.SetActive(true);
	}

	public void ShopFromHud()
	{
        GameAnalytics.NewDesignEvent("UI:InGame:Shop Button InGame");
        inShop = true;
		pnlHud.gameObject.SetActive(false);
		pnlShop.gameObject.SetActive(true);
		scrollerGuns.SetGunPrefabOnOff(true);
	}

	public void CoinsFromShop()
	{
		pnlShop.gameObject.SetActive(false);
		scrollerGuns.SetGunPrefabOnOff(false);
		pnlCoins.gameObject.SetActive(true);
		pnlCoinsScroller.enabled = true;
		btnBackShopFromCoins.gameObject.SetActive(true);
		btnBackHudFromCoins.gameObject.SetActive(false);
		btnCoins.GetComponent<BGTween>().Stop();

	}

	public void ShopFromCoins()
	{
		pnlCoins.gameObject.SetActive(false);
		pnlShop.gameObject.SetActive(true);
		scrollerGuns.SetGunPrefabOnOff(true);
	}
	#endregion

	IEnumerator SendScore()
    {
		// The nickname, email, achievement points, a zero appid and the device id are sent as
		// JSON, URL-escaped into the ht query parameter.
		Dictionary<string, object> ht = new Dictionary<string, object>();

		ht.Add("nickname", PlayerPrefs.GetString("playerName"));
		ht.Add("email", PlayerPrefs.GetString("PlayerEmail"));
		ht.Add("score", Achivements.singleton.AchivementPoints);
		ht.Add("appid", 0);
		ht.Add("UDID", SystemInfo.deviceUniqueIdentifier);
			WWW www = new WWW("http://scores.example:11148/Service/UserService/SetScore?ht=" + WWW.EscapeURL(MiniJsonExtensions.dictionaryToJsonMiniJSON(ht)));
		
		// The coroutine resumes once the request finishes.
		yield return www;
		ht.Clear();
		// An empty reply counts as a failure, which is only logged.
		string response = GetStringForResponse(www.text);
		if (response == string.Empty)
		{
			Debug.Log("Nisam uspeo da posaljem skor");
		}
	}

	/// <summary>
	/// Empty text is returned unchanged. Otherwise the result is the inner text of the first
	/// element named string. With XmlResolver null, LoadXml does not fetch external DTDs or
	/// entities.
	/// </summary>
	private string GetStringForResponse(string text)
	{
		if (text != string.Empty)
		{
			XmlDocument xDoc = new XmlDocument();
			xDoc.XmlResolver = null;
			xDoc.LoadXml(text);
			return xDoc.GetElementsByTagName("string")[0].InnerText;
		}
		else {
			return text;
		}
	}

	public void SendScoreNow()
	{
		// Every call adds this match's kills to the achievement points again. The score is sent
		// only when the player is logged in and the points are above zero.
		Achivements.singleton.AchivementPoints += pDatabase.GetMyKills();
		if (LoggedIn && Achivements.singleton.AchivementPoints > 0)
			StartCoroutine("SendScore");
	}

	private void CheckIfItIsPC() {
	}

	//Called when a module is closed
	private void onModuleClosedEvent(string placement)
	{
		// These module callbacks only log what they receive.
		print("onModuleClosed:" + placement);
	}

	//Called when a module failed to load
	private void onModuleFailedEvent(string placement, string error, bool cached)
	{
		print("onModuleFailed:" + placement + ":" + error + ":" + cached);
	}

	//Called when a module loaded
	private void onModuleLoadedEvent(string placement)
	{
		print("onModuleLoaded:" + placement);
	}

	//Called when a module was cached
	private void onModuleCachedEvent(string placement)
	{
		print("onModuleCached:" + placement);
	}

	//Called when the user finished watching a video. Returns true if the player watched the video completely
	private void onMediaFinished(bool viewCompleted)
	{
		if (viewCompleted)
		{
			//Give the coins to the player
			GlobalNotification("Watching the video successfully, you have got 5 coins!", true);

			//coins adding
			Shop shop = (Shop)FindObjectOfType(typeof(Shop));
			// A fully watched video gives 5 crystals through AddCrystals; an incomplete one gives
			// nothing.
			shop.AddCrystals(5);
		}
		else
		{
			GlobalNotification("Video wasn't fully watched!", true);
		}
	}

	public void IncreaseWeaponKills()
	{
		//Dodajem za ovaj match
		if (gunSelected != null) {
			// The kill counts both for this match's best-gun tally and for the lifetime weapon
			// achievement.
			AddThisMatchWeaponKill(gunSelected.ID);

			Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.WeaponKill, gunSelected.ID, 1);
		}
	}

	private void AddThisMatchWeaponKill(int gunID)
	{
		// A gun's first kill creates its entry with a count of 1.
		if (weaponKillsPerMatch.ContainsKey(gunID))
		{
			weaponKillsPerMatch[gunID]++;
		}
		else {
			weaponKillsPerMatch.Add(gunID, 1);
		}
	}

	public int GetWeaponWithMostKills()
	{
		// The search starts from key -1 with 0 kills, so a match with no kills returns -1. Because
		// of >=, a later entry wins a tie: with {3:2, 7:2} the result is whichever of 3 and 7 is
		// enumerated last.
		KeyValuePair<int, int> potencialKVP = new KeyValuePair<int, int>(-1, 0);
		foreach (KeyValuePair<int, int> kp in weaponKillsPerMatch)
		{
			if (kp.Value >= potencialKVP.Value)
			{
				potencialKVP = kp;
			}
		}
		return potencialKVP.Key;
	}

	private void AnimateBestGunXP()
	{
		spnlDeathMatch.parent.gameObject.SetActive(false);
		btnBack.gameObject.SetActive(false);
		lblScoreTitle.gameObject.SetActive(false);

		int bestKit = GetWeaponWithMostKills();
		GunClass bestGun = GunDefinition.FindMyByID(bestKit);
		// When the lookup gives null, the gun in hand is used instead. If no gun is selected
		// either, nothing is shown.
		if (bestGun == null) {
			if (gunSelected == null)
				return;
			bestGun = GunDefinition.FindMyByID(gunSelected.ID);
        }

		// A gun below its last level (GunLevel less than gunLevels.Count - 1) takes the XP. A gun
		// at the top passes it to a random available weapon, and a null from that call leads to
		// the helper's no-gun branch.
		if (bestGun.GunLevel < bestGun.gunLevels.Count - 1) {
			AnimateBestGunXPHelper(bestGun);
		}
		else {
			bestGun = GetAvailableRandomWeaponForExp();
			AnimateBestGunXPHelper(bestGun);
		}
	}

	private void AnimateBestGunXPHelper(GunClass gun)
	{
		if (gun != null)
		{
			pnlGunXPReward.SetActive(true);
			bntRestartDMGame.gameObject.SetActive(false);
			btnCloseXPRewardPanel.gameObject.SetActive(false);

            //Resetuj scale na 0, 0, 0 da bi animator pustio animaciju
            xpGunPanelTween.gameObject.transform.localScale = Vector3.zero;

			Texture2D myGun = Resources.Load<Texture2D>(gun.PathToIcon);
			xpGunImage.texture = myGun;
			xpGunName.text = gun.Name;

			Vector3 step = GetStepForGun(gun);
			// The slider spans the experience band the gun is currently in, taken from
			// GetStepForGun.
			xpGunSlider.minValue = step.x;
			xpGunSlider.maxValue = step.y;
			preLerpValue = gun.Experience;
			xpGunSlider.value = preLerpValue;
			// The reward is 250 to 350, rounded to an int. A boosted gun gets it times 1.5 with
			// the fraction dropped, so 301 becomes 451.
			int rand = Mathf.RoundToInt(UnityEngine.Random.Range(250.0f, 350.0f));

			//proveri dal je player sadrzi karticu koja ima ovu funkcionalnost pojacavanja exp
			if (gun.BoostActive) {
				rand = (int)(rand * 1.5) ;
			}

			// Experience is raised right away. The slider only animates from preLerpValue to
			// postLerpValue afterwards.
			gun.Experience += rand;
			xpGunRandomAmmount.text = "XP:+" + rand;
			postLerpValue = preLerpValue + rand;

			xpGunXPText.text = xpGunSlider.value + "/" + xpGunSlider.maxValue;

			xpGunPanelTween.ClearAllEventSubscribers();

			// The slider animation starts when the panel tween finishes. Subscribers are cleared
			// first so only one handler runs.
			xpGunPanelTween.onTweenFinished += AnimateSliderXPGunReward;

			xpGunPanelTween.Play();

			if (Helpers.DataCont.useAds && Helpers.DataCont.videoRewardType == videoReward.Exp) {
				// cuvaj orozje sa najvise ubistava da bi ponudio player-u da udvostruci experience.
				//osiguranje ako vec postoji key ovakav
				string id = PlayerPrefs.GetString("GunWithMostKills");
				if (!String.IsNullOrEmpty(id))
				{
					//ako vec postoji brisi ga
					PlayerPrefs.DeleteKey("GunWithMostKills");
				}
				// Stored as "gunID;amount", for example "12;300", under GunWithMostKills so the
				// amount can be offered again later through a video.
				string reward = gun.ID + ";" + rand;
				PlayerPrefs.SetString("GunWithMostKills", reward);

			}

			// The storage target for the gun data depends on Constants.MORE_CHARACTERS.
			if (!Constants.MORE_CHARACTERS)
			{
				Helpers.DataCont.SaveGunDataToPlayerPrefs();
			}
			else
			{
				Helpers.DataCont.SaveCharacterSpecificWeapons();
			}
		}
		else
		{
            Debug.LogError("Gun je null");
            //osiguranje ako vec postoji key ovakav
            if (Helpers.DataCont.useAds && Helpers.DataCont.videoRewardType == videoReward.Exp) {
				string id = PlayerPrefs.GetString("GunWithMostKills");
				if (!String.IsNullOrEmpty(id))
				{
					//ako vec postoji brisi ga
					PlayerPrefs.DeleteKey("GunWithMostKills");
				}
			}

			pnlGunXPReward.SetActive(true);
			// Expects children of the reward panel named Gun and lblRestart.
			pnlGunXPReward.transform.Find("Gun").gameObject.SetActive(false);
			bntRestartDMGame.gameObject.SetActive(false);

			
			if (!Helpers.DataCont.AUTOMATIC_RESTART)
			{
				btnCloseXPRewardPanel.gameObject.SetActive(true);
				btnCloseXPRewardPanel.onClick.RemoveAllListeners();
				//klik na OK u menu za skor
				btnCloseXPRewardPanel.onClick.AddListener(() => { BackToMainMenu(); });
			}
			else
			{
				// Only the host restarts, four seconds later, by method name. Clients just show
				// the restart text.
				if (Network.isServer)
				{
					//nakon toliko vreme posto host nece kliknuti OK, restart igre
					Invoke("RestartDMGame", 4f);
				}
				btnCloseXPRewardPanel.gameObject.SetActive(false);
			}
			

			GameObject lblRestartGO = pnlGunXPReward.transform.Find("lblRestart").gameObject;
			TextMeshProUGUI tGOtmp = lblRestartGO.GetComponent<TextMeshProUGUI>();
			tGOtmp.text = Constants.RESTART_TEXT;
			lblRestartGO.SetActive(true);
		}
	}

	public Vector3 GetStepForGun(GunClass gun)
	{
		int val = 0;
		int lvl = gun.GunLevel;
		int next = 1;

		// Step list 6 is sorted in place, so the shared list in DataCont stays sorted afterwards.
		List<int> stepList = Helpers.DataCont.stepLists[6];
		// ovde idu step liste za gun expirience
		stepList.Sort();
		// Finds the last i with stepList[i] <= Experience < stepList[i+1]. With steps 0, 100, 300,
		// 600 and Experience 150, i is 1, so x = 100 and y = 300. Experience below the first step,
		// or at or above the last, leaves val at 0, which selects the first band.
		for (int i = 0; i < stepList.Count; i++)
		{
			next = i + 1;
			if (next <= stepList.Count - 1)
			{
				if (gun.Experience >= stepList[i] && gun.Experience < stepList[next])
				{
					val = i;
				}
			}
		}
		// z is the step at index GunLevel + 1. The callers here read only x and y.
		return new Vector3(stepList[val], stepList[val + 1], stepList[lvl + 1]);
	}

	private void CloseXPRewardPanel()
	{
		pnlGunXPReward.SetActive(false);
		// The restart button appears only for the host, only when BTN_RESTART_VISIBLE is set, and
		// only outside hunter mode.
		if (Helpers.DataCont.BTN_RESTART_VISIBLE && Network.isServer && Constants.GAMEMODE != ModType.hunter)
		{
			bntRestartDMGame.gameObject.SetActive(true);
		}
	}

	private void AnimateSliderXPGunReward()
	{
		// Stopping before starting keeps a single slider animation running, even if the tween
		// finishes again.
		StopCoroutine("AnimateGunXPRewardValues");
		StartCoroutine("AnimateGunXPRewardValues");
	}

	IEnumerator AnimateGunXPRewardValues()
	{
		float timer = 0.0f;
		// The slider moves over 3 seconds, rounded to whole numbers. It is set to postLerpValue
		// after the loop because the last frame stops short of the end.
		float time = 3.0f;
		GameObject lblRestartGO = null;
		if (Helpers.DataCont.AUTOMATIC_RESTART)
		{
			lblRestartGO = pnlGunXPReward.transform.Find("lblRestart").gameObject;
			TextMeshProUGUI tGOtmp = lblRestartGO.GetComponent<TextMeshProUGUI>();
			tGOtmp.text = Constants.RESTART_TEXT;
			lblRestartGO.SetActive(true);
		}

		while (timer < time)
		{
			xpGunSlider.value = Mathf.RoundToInt(Mathf.Lerp(preLerpValue, postLerpValue, (timer / time)));
			xpGunXPText.text = xpGunSlider.value + "/" + xpGunSlider.maxValue;
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		xpGunSlider.value = postLerpValue;
		xpGunXPText.text = xpGunSlider.value + "/" + xpGunSlider.maxValue;

		// Without automatic restart the OK button leads back to the main menu. With it, non-hunter
		// modes close the panel and the host restarts. Hunter mode falls back to the OK button.
		if (!Helpers.DataCont.AUTOMATIC_RESTART)
		{
			btnCloseXPRewardPanel.gameObject.SetActive(true);
			btnCloseXPRewardPanel.onClick.RemoveAllListeners();
			btnCloseXPRewardPanel.onClick.AddListener(() => { BackToMainMenu(); });
		}
		else if (Constants.GAMEMODE != ModType.hunter)
		{
			// Unsubscribing keeps a later tween end from starting the animation again.
			xpGunPanelTween.onTweenFinished -= AnimateSliderXPGunReward;
			pnlGunXPReward.SetActive(false);
			if (Network.isServer)
			{
				RestartDMGame();
			}
		}
		else 
		{ 
			bntRestartDMGame.gameObject.SetActive(false);
			btnCloseXPRewardPanel.gameObject.SetActive(true);
			btnCloseXPRewardPanel.onClick.RemoveAllListeners();
			btnCloseXPRewardPanel.onClick.AddListener(() => { BackToMainMenu(); });
		}
				
	}


    public void IncreaseSuplemetsPickup(int id)
    {
        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Supplements, id, 1);
    }

	public void MapAchivementsPlayed(int mapNum)
	{
		//MAP NUM ZAPRAVO JE NAJJACNI BROJ, A MAP JE UKLJUCEN U LISTU, JEDINO STO BROJANJE KRECE OD 1, A NE OD 0
		//ZBOG TOGA moram i da joj puštam mapNum - 1;
		Map map = Helpers.DataCont.allMapsForGame.MapsForGame[mapNum-1];
		Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.MapPlay, map.id, 1);
	}
	/// <summary>
	/// Uses the same 1-based map number as MapAchivementsPlayed: mapNum 3 reads MapsForGame[2], and
	/// 0 would be out of range.
	/// </summary>
	public void MapAchivementsWon(int mapNum)
	{
		Map map = Helpers.DataCont.allMapsForGame.MapsForGame[mapNum-1];
		Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.MapWin, map.id, 1);
	}

	public void UpdateTreasureChestInfoMonsterKills()
	{
	}

	public void RalraniaRaycast()
	{
	}

	private void SetLoadingPnlImageFromDataContainer()
	{
		// Expects a RawImage on the loading panel's first child.
		RawImage panel = pnlLoading.transform.GetChild(0).GetComponent<RawImage>();

		panel.texture = Helpers.DataCont.GetMeBackgroundForMap();
	}
	#region DELEGATES FOR DEFAULT GUI ON CLICK DELEGATE
	private void DefaultUIBinder(Button btn, DefaultGuiBinder deleg)
    {
		// Existing listeners are removed first, so binding a button again replaces its action
		// instead of adding to it.
		btn.onClick.RemoveAllListeners();
		btn.onClick.AddListener(() => {
			deleg();
		});
	}

	#endregion

	private void ShooterIsCreated()
    {
		// Nothing happens when shooterCreated has no subscribers.
		if (shooterCreated != null)
			shooterCreated();
    }

	public Transform GetSeekerPos()
	{
		// Returns this GameManager's own transform.
		return base.transform;
	}

	public void ChickNotification(string message, bool booleanVal)
	{
	}

	private void DisableVRCamera()
	{
		// Expects the path Main Camera/SecondCamera under the shooter.
		shooter.transform.FindChild("Main Camera").FindChild("SecondCamera").gameObject.SetActive(false);
	}

	IEnumerator CountTimePlayed()
	{
		// Runs until stopped. It adds each frame's time to timePlayed, continuing from its current
		// value, and writes the running total to PlayerPrefs every frame.
		while (true)
		{
			timePlayed += Time.deltaTime;
			//zapamti do sad koliko je vreme odigrano
			PlayerPrefs.SetFloat("myBuildItScore", timePlayed);
			yield return new WaitForEndOfFrame();
		}
	}

	private void StartCountingTimePlayed()
	{
		// Started by name, so StopCoroutine("CountTimePlayed") can end it.
		StartCoroutine("CountTimePlayed");
	}
	#region INVENTORY SERIALIZATION METHODS
	public void SerializeInvontoryData()
	{
		BinaryFormatter bf = new BinaryFormatter();

		MemoryStream stream = new MemoryStream();

		bf.Serialize(stream, invetoryGuns);

		// PlayerPrefs holds strings, so the serialized bytes are stored as base64.
		string save = Convert.ToBase64String(stream.ToArray());

		PlayerPrefs.SetString("InventorySave", save);
	}

	public void DeserializeInventoryData()
	{
		string save = String.Empty;

		// Without a saved key, the default guns are set and the method returns without raising
		// onInventoryDataLoaded. A saved empty string also returns early.
		if (PlayerPrefs.HasKey("InventorySave"))
		{
			save = PlayerPrefs.GetString("InventorySave");
		}
		else
		{
			//u slucaju da nema ovog kljuca
			SetDefaultGuns();
		}

		if (save == string.Empty)
			return;

		MemoryStream stream = new MemoryStream(Convert.FromBase64String(save));

		BinaryFormatter formatter = new BinaryFormatter();

		// The as cast yields null when the stored object is not this dictionary type. Slots
		// subscribed in GetAllQuickBarSlots load once the event is raised.
		invetoryGuns = formatter.Deserialize(stream) as Dictionary<string, InventoryItemHelper>;

		//POZOVI ONLOADINVENTORY PODATAKA IZ IGRACEVOG CUVANOG INVENTARA
		if (onInventoryDataLoaded != null)
			onInventoryDataLoaded();
	}
	#endregion

	private void GetAllQuickBarSlots() {
		allQuickBarSlots = new List<InventoryItem>();
		// The objects First through Four, Five and Six must exist, because Find is not checked for
		// them. Seven, Eight and Nine are optional. The resulting list order is First, Two, Three,
		// Four, Seven, Eight, Nine, Five, Six.
		InventoryItem guiSlot = GameObject.Find("First").GetComponent<InventoryItem>();
		if (guiSlot != null)
		{
			allQuickBarSlots.Add(guiSlot);
		}
		guiSlot = GameObject.Find("Two").GetComponent<InventoryItem>();
		if (guiSlot != null)
		{
			allQuickBarSlots.Add(guiSlot);
		}
		guiSlot = GameObject.Find("Three").GetComponent<InventoryItem>();
		if (guiSlot != null)
		{
			allQuickBarSlots.Add(guiSlot);
		}
		guiSlot = GameObject.Find("Four").GetComponent<InventoryItem>();
		if (guiSlot != null)
		{
			allQuickBarSlots.Add(guiSlot);
		}
		GameObject pomGO = GameObject.Find("Seven");
		if (pomGO != null)
        {
			guiSlot = pomGO.GetComponent<InventoryItem>();
			if (guiSlot != null)
			{
				allQuickBarSlots.Add(guiSlot);
			}
		}
		pomGO = GameObject.Find("Eight");
		if (pomGO != null)
		{
			guiSlot = pomGO.GetComponent<InventoryItem>();
			if (guiSlot != null)
			{
				allQuickBarSlots.Add(guiSlot);
			}
		}
		pomGO = GameObject.Find("Nine");
		if (pomGO != null)
		{
			guiSlot = pomGO.GetComponent<InventoryItem>();
			if (guiSlot != null)
			{
				allQuickBarSlots.Add(guiSlot);
			}
		}
		guiSlot = GameObject.Find("Five").GetComponent<InventoryItem>();
		if (guiSlot != null)
		{
			allQuickBarSlots.Add(guiSlot);
		}
		guiSlot = GameObject.Find("Six").GetComponent<InventoryItem>();
		if (guiSlot != null)
		{
			allQuickBarSlots.Add(guiSlot);
		}
		//sada postavi listu aktivnih gunova i dodaj da se pozoven LoadMe metoda nakon ucitavanja inventory-a
		for (int i = 0; i < allQuickBarSlots.Count; i++)
        {
			// Each slot gets its own GetActiveGuns() result and subscribes LoadMe to
			// onInventoryDataLoaded. This must run before DeserializeInventoryData for the slots
			// to load, and a second run subscribes every slot again.
			allQuickBarSlots[i].activeGuns = GetActiveGuns();
			allQuickBarSlots[i].gManager = this;
			onInventoryDataLoaded += allQuickBarSlots[i].LoadMe;
		}

	}
}

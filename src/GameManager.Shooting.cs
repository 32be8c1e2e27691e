/*
 * Handles the local player's chat messages, weapon selection, sniper zoom, camera field-of-view
 * easing and firing. Shoot is the entry point: with no gun it equips the first known gun; with an
 * empty magazine it reloads or switches guns; otherwise it branches on GunType to thrown, staff or
 * regular fire, spending ammo and raycasting only for hitscan types. Sniper toggles the SniperZoom
 * and inSniperZoom flags, which CameraFOV reads to pick its target view angle. MeleeDamage applies
 * short-range hits through HealthAndDamage, taking a networked path in multiplayer.
 */
using System.Collections;

using System.Collections.Generic;using P31RestKit;

using TMPro;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

public partial class GameManager : MonoBehaviour
{
	public void SendMessageToEveryone(string message)
	{
		// Resolves the server control lazily; if the static instance is also unset, it finds the
		// object tagged ServerCore and caches it in both places.
		if (serverCtrl == null)
		{
			if (ServerControl.instance == null)
			{
				ServerControl.instance = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<ServerControl>();
			}
			serverCtrl = ServerControl.instance;
		}
		// The shooter's name is prefixed in bold rich-text using colorChatName, and the same
		// formatted text is shown locally through MessageBox.
		message = "<b><color="+colorChatName+">" + shooter.name + ":</color></b> " + message;
		serverCtrl.SendMessageToOthersServer(message);
		MessageBox = message;
	}
	string getRandColor()
    {
		// Random.Range with ints excludes the upper bound, so values run 1..4094 and give at most
		// three hex digits; short results are padded with leading '1', e.g. 0x1F gives "1F", then
		// "11F", then "#11F".
		string s = string.Format("{0:X}", Random.Range(1, 4095));

		while (s.Length<3)
        {
			s = "1" + s;
        }
		return "#" + s;
	}
    public void SendMessageToOthers(string mess)
    {
		MessageBox = mess;
	}
	public GunClass GunSelected
	{
		get
		{
			return this.gunSelected;
		}
		set
		{
			this.gunSelected = value;

			// Every assignment logs an analytics event and calls ChangeWeapon, even when the same
			// gun is set again; value must be non-null because Name is read.
			GameAnalytics.NewDesignEvent("GamePlay:Weapon used " + value.Name);
			ChangeWeapon();
		}
	}


	public void Sniper()
	{
		if (sniper != null)
		{
			// Acts as a toggle: each call flips zoom, vision controls and sensitivity together.
			if (SniperZoom == false)
			{
				character.VisionControls(true);
				inSniperZoom = true;
				camOptions.SniperSensitivity(true);
				SniperZoom = true;

				ShowSniperZoomTextures();
			}
			else
			{
				character.VisionControls(false);
				inSniperZoom = false;
				SniperZoom = false;
				TurnOffAllCrosshairs();
				camOptions.SniperSensitivity(false);
			}
		}
	}


	void CameraFOV()
	{
		// Priority is sniper zoom, then shooting, then default. Each call moves a fraction of the
		// remaining gap, e.g. smoothness 10 at 0.016 s per frame closes 16%.
		if (TPS_Camera == null) return;
		if (Constants.TPS_CAMERA)
		{
			if (inSniperZoom)
			{
				if (TPS_Camera.fieldOfView != sniperFOV)
				{
					TPS_Camera.fieldOfView = Mathf.Lerp(TPS_Camera.fieldOfView, sniperFOV, zoomAnimationSmoothnes * Time.deltaTime);
				}
			}
			else if (IsShooting)
			{
				if (TPS_Camera.fieldOfView != shootingFOV)
				{
					TPS_Camera.fieldOfView = Mathf.Lerp(TPS_Camera.fieldOfView, shootingFOV, zoomAnimationSmoothnes * Time.deltaTime);
				}
			}
			else
			{
				if (TPS_Camera.fieldOfView != defaultFOV)
				{
					TPS_Camera.fieldOfView = Mathf.Lerp(TPS_Camera.fieldOfView, defaultFOV, zoomAnimationSmoothnes * Time.deltaTime);
				}
			}
		}
		else
		{
			var FPScam = Helpers.GetMainCameraGO().GetComponent<Camera>();
			if (inSniperZoom)
			{
				if (FPScam.fieldOfView != sniperFOV)
				{
					FPScam.fieldOfView = Mathf.Lerp(FPScam.fieldOfView, sniperFOV, zoomAnimationSmoothnes * Time.deltaTime);
				}
			}
			else if (IsShooting)
			{
				if (FPScam.fieldOfView != shootingFOV)
				{
					FPScam.fieldOfView = Mathf.Lerp(FPScam.fieldOfView, shootingFOV, zoomAnimationSmoothnes * Time.deltaTime);
				}
			}
			else
			{
				if (FPScam.fieldOfView != defaultFOV)
				{
					FPScam.fieldOfView = Mathf.Lerp(FPScam.fieldOfView, defaultFOV, zoomAnimationSmoothnes * Time.deltaTime);
				}
			}
		}
    }



	public void SniperHide()
	{
		if (SniperZoom == false)
		{
			camOptions.SniperSensitivity(false);
		}
	}

	/// <summary>
	/// While accDirection is false the value rises 0.125 per 0.01 s tick, capped at 100 (800 ticks
	/// from 0); when true it falls, and the loop ends once it reaches 0.
	/// </summary>
	IEnumerator ChangeAccuracy()
	{
		while (accuracyOn)
		{
			if (!accDirection)
			{
				accuracyIncrementor += 0.125f;
				if (accuracyIncrementor >= 100)
				{
					accuracyIncrementor = 100;
				}
			}
			else
			{
				accuracyIncrementor -= 0.125f;
				if (accuracyIncrementor <= 0)
				{
					accuracyOn = false;
				}
			}
			yield return new WaitForSeconds(0.01f);
		}
	}

	public void Shoot()
	{
		// Equipping through the property fires no shot on this call.
		if (gunSelected == null)
		{
			GunSelected = Helpers.DataCont.allGuns[0];
		}
		else
		{
			if (Constants.CAN_SHOOT)
			{
				// With reserve ammo it blocks firing and reloads; with none it plays the empty
				// sound and moves to the next slot that has ammo.
				if (GunSelected.BulletsNow <= 0)
				{
					if (GunSelected.BulletsMax > 0)
					{
						Constants.CAN_SHOOT = false;
						ReloadWeapon();
					}
					else
					{
						character.ShootEmptyWeaponSound();
						lblItemName.text = "Out of ammo!";
						if (aGuns == null)
						{
							aGuns = GetActiveGuns();
						}
						aGuns.GiveMeNextSlotGunWithAmmo();
					}
				}
				else
				{
					if (!Constants.IN_RUN_TWO_HANDED)
					{
						// Thrown types only start the character's shoot; no ammo is spent in this
						// branch.
						if ((gunSelected.Type == GunType.Bomb && throwBomb == false) || gunSelected.Type == GunType.Dynamite || gunSelected.Type == GunType.Egg)
						{
							if (!iAmDead)
								character.Shoot();
						}
						else if (gunSelected.Type == GunType.StaffShooting)
						{
							if (!iAmDead)
							{
								character.ElementalShoot();
								gunSelected.BulletsNow--;
								ShowBullets();
							}
						}
						else
						{
							throwBomb = false;
							if (!accuracyOn)
							{
								accuracyOn = true;
								accDirection = false;
								StartCoroutine("ChangeAccuracy");
							}
							// Pistol, Knife and ForceLightning skip ammo spending and ShootOver
							// here.
							if (gunSelected.Type != GunType.Pistol
								&& gunSelected.Type != GunType.Knife
								&& gunSelected.Type != GunType.ForceLightning)
							{
								gunSelected.BulletsNow--;
								ShowBullets();
								Constants.CAN_SHOOT = false;


								ShootOver();
							}
							// Resets accuracy to 0 and clears accuracyOn, so a running
							// ChangeAccuracy loop stops at its next check.
							if (gunSelected.Type == GunType.Sniper)
							{
								accuracyIncrementor = 0;
								accuracyOn = false;
								accDirection = true;
							}

							if (!iAmDead)
							{
								character.Shoot();

								// Only types not excluded by these checks do a raycast; melee,
								// energy and projectile weapons do not.
								if (gunSelected.Type != GunType.Knife
								&& gunSelected.Type != GunType.Pistol)
								{
									if (gunSelected.Type != GunType.Tesla
									&& gunSelected.Type != GunType.ForceLightning && gunSelected.Type != GunType.StaffShooting
									&& gunSelected.Type != GunType.ThunderSword)
									{
										if (gunSelected.Type != GunType.RocketLauncher
										&& gunSelected.Type != GunType.Bomb && gunSelected.Type != GunType.GrenadeLauncher)
										{
											RaycastShoot();
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	public void MeleeDamage()
	{
		RaycastHit hit;
		// Casts from the camera through the spot given by GetSpotByAccuracy, reaching 10 units.
		Ray ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(GetSpotByAccuracy());
		float range = 10f;

		if (Physics.Raycast(ray, out hit, range))
		{
			if (hit.transform.tag == "Player")
			{
				// Multiplayer passes a hit direction from GetHited and the local network view ID;
				// single player passes 0 instead.
				if (!Constants.IS_SINGLE_PLAYER)
				{
					HealthAndDamage myHealthDmg = hit.transform.GetComponent<HealthAndDamage>();
					ShowHitCrossLocally(hit.transform, gunSelected.Damage);
					myHealthDmg.myAttacker = Helpers.GetShooter().name;
					myHealthDmg.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hit.transform), Helpers.NetViewID);
				}
				else
				{
					HealthAndDamage myHealthDmg = hit.transform.GetComponent<HealthAndDamage>();
					ShowHitCrossLocally(hit.transform, gunSelected.Damage);

					myHealthDmg.myAttacker = Helpers.GetShooter().name;
					myHealthDmg.JustHitedSinglePlayer(gunSelected.Damage, 0);
				}
			}
		}
	}
}

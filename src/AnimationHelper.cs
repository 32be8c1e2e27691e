using UnityEngine;

public class AnimationHelper : MonoBehaviour 
{
	private AnimationController animController;
	private CharConnector charConnector;
	void Start () 
	{
		// Both lookups use the root so the helper can sit on a child model. Animation events
		// arriving before Start would find these null.
		animController = transform.root.GetComponent<AnimationController>();
		charConnector = transform.root.GetComponent<CharConnector>();
	}

	public void EndReload()
	{
	}

	/// <summary>
	/// Is sent at the end of the shooting animation
	/// </summary>
	public void EndShoot()
	{
		charConnector.EndShoot();
	}

	/// <summary>
	/// Functions that is receiving Animation event - BOMB_SHOOT
	/// </summary>
	public void BombShoot()
	{
		charConnector.BombShoot();
	}

	/// <summary>
	/// Functions that is receiving Animation event - SHOOT
	/// </summary>
	public void ParticleShoot()
	{
		// Staff guns never take the particle shot from this event.
		if(charConnector.GunSelected.Type != GunType.StaffShooting)
		charConnector.ParticleShoot();
	}
	
	/// <summary>
	/// Function that is receiving Animation event for kick with the stick
	/// </summary>
	public void HitByMelee()
	{
		charConnector.HitByMelee();
	}
	
	/// <summary>
	/// Receiving animation event
	/// </summary>
	public void SwordWoosh()
	{
		charConnector.SwordSound();
	}

	public void NowUnlockWeaponChange()
	{
		// This event and DrawFinishedForMecanim trigger the same weapon change call.
		charConnector.NowCallChangeWeapon();
	}

	public void DrawFinishedForMecanim()
	{
		charConnector.NowCallChangeWeapon();
	}

	public void DieDinosaur()
	{
		charConnector.DieDinosaur();
	}

	public void SetISActiveOff()
	{
		charConnector.IsInActionOff();
	}

	public void SetInFight()
	{
		// The two-handed run flag is set only with the TPS camera and is never cleared here.
		if(Constants.TPS_CAMERA)
		{
			Constants.IN_RUN_TWO_HANDED = true;
		}
	}

}

/*
 * Keeps the selected gun in step with a snapping scroll view. It loads the active guns, hands the
 * chosen one to the GameManager and shows its ammo count in a label. The selection moves one step
 * at a time from the mouse wheel, the comma and period keys, or the two public index methods.
 */
using UnityEngine;

using System.Collections.Generic;

using TMPro;
public class ScrollerGuns : MonoBehaviour {
	
	public ScrollRectSnap cover;
	public TextMeshProUGUI labelGunName;

	
	GameManager sniperShoot;
	List<GunClass> glist;
	Transform scrollerPanel;
	// Use this for initialization
	void Start () {
		sniperShoot = FindObjectOfType (typeof(GameManager)) as GameManager;

		scrollerPanel = this.transform;
		glist = GunDefinition.AllActivateGuns ();
		
		if (glist.Count==1)
		{
			GunClass g = glist[0];
			sniperShoot.GunSelected = g;
			labelGunName.text = g.BulletsNow + "/" + g.BulletsMax;
		}

		WeaponSelected (null, cover.currentSelectedIndex);
	}

	void Update()
	{
		if (Input.GetAxis ("Mouse ScrollWheel") < 0 || Input.GetKeyDown (KeyCode.Comma)) // forward
		{
		
			int currentIndex = cover.currentSelectedIndex;
			if (glist.Count > currentIndex + 1) {
				WeaponSelected (null, currentIndex + 1);
			}
			
		} else if (Input.GetAxis ("Mouse ScrollWheel") > 0 || Input.GetKeyDown (KeyCode.Period)) // backwards
		{
			int currentIndex = cover.currentSelectedIndex;
			if (currentIndex - 1 >= 0) {
				WeaponSelected (null, currentIndex - 1);
			}
		}
	}
	
	public void AddGunToScroller(GunClass gun)
	{
		// DestroyImmediate removes the child at once, so childCount drops on each pass; Destroy is
		// deferred to the end of the frame, and with it this loop would never end.
		while (scrollerPanel.childCount > 0) {
			Transform abc = scrollerPanel.GetChild(0);
			DestroyImmediate(abc.gameObject);
		}
		
		glist.Clear ();
		glist = GunDefinition.AllActivateGuns ();
		WeaponSelected (null, cover.currentSelectedIndex);
	}
	
	public void WeaponIndexPlus()
	{
		
		int currentIndex = cover.currentSelectedIndex;
		if (glist.Count > currentIndex + 1) {
			WeaponSelected (null, currentIndex + 1);
		} 
	}
	
	public void WeaponIndexMinus()
	{
		int currentIndex = cover.currentSelectedIndex;
		if (currentIndex - 1 >= 0) {
			WeaponSelected (null, currentIndex - 1);
		}
	}

	public void WeaponSelected(object sender, int weaponIndex) {
		// weaponIndex must lie inside glist. With BulletsNow 3 and BulletsMax 10, the label reads
		// 3/10.
		GunClass g = glist [weaponIndex];
		sniperShoot.GunSelected = g;
		cover.currentSelectedIndex = weaponIndex;
		labelGunName.text = g.BulletsNow + "/"+g.BulletsMax;
	}
}

/*
 * Assigning Gun fills the confirmation label and hides panelShop in the same step, with the text
 * chosen from the gun's GunDefinition entry.
 */
using UnityEngine;
using TMPro;


public class ConfirmDialogShop : MonoBehaviour {

    Gun gun;

    public Gun Gun
    {
        get { return gun; }
        set
        {
            gun = value;
            // Assigning null only stores it and leaves the label and panel as they were.
            if (gun != null)
            {
                GunClass gc = GunDefinition.FindMyByID(gun.gunID);

                // A level above 0 asks to upgrade to the next level, so level 2 shows level 3;
                // level 0 or no definition gives a plain question with the gun's name.
                if (gc != null && gc.GunLevel != 0)
                {
                    label.text = string.Format("Are you sure you want to update {0} to level {1}?", gc.Name, gc.GunLevel + 1);
                }
                else
                {
                    label.text = "Are you sure? " + gun.GunName;
                }

                panelShop.gameObject.SetActive(false);
            }
        }
    }

    public Transform panelShop;

    public TextMeshProUGUI label;
}

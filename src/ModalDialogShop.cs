/*
 * Confirm-dialog button: the yes button runs the pending gun's clickGun and then clears it, so it
 * runs only once per confirmation.
 */
using UnityEngine;

public class ModalDialogShop : MonoBehaviour
{

    public bool yes;
    public ConfirmDialogShop confirm;

    public void OnClick()
    {
        if (yes)
        {
            if (confirm.Gun != null)
            {
                confirm.Gun.clickGun();
                confirm.Gun = null;
            }
        }
    }
}

/*
 * Confirm-dialog button for the market; OnClick does nothing for either answer.
 */
using UnityEngine;

public class ModalDialogMarket : MonoBehaviour
{

    public bool yes;
    public ConfirmDialogMarket confirm;

    public void OnClick()
    {
        if (yes)
        {
        }
    }
}

/*
 * Button handler whose OnClick has an empty body, so clicking does nothing.
 */
using UnityEngine;

public class MarketShow : MonoBehaviour
{

    public void OnClick()
    {
    }
}

/*
 * Shows a coin count on this object's TextMeshProUGUI, choosing crystals or chips by myCoinType.
 * Awake reads the count from an active Shop found in the scene. If there is none, it reads it from
 * the Shop on the GameManager's pnlShop. ChangeChoins can be called again later to refresh the
 * text.
 */
using UnityEngine;
using TMPro;

public class CoinsControl : MonoBehaviour 
{
    private TextMeshProUGUI coinsLabel;
    private TextMeshProUGUI tmpLabel;

    public enum CoinType
    {
        Crystal,
        Chip
    }

    public CoinType myCoinType;

	void Awake()
	{
        Shop shop = FindObjectOfType(typeof(Shop)) as Shop;
        coinsLabel = transform.GetComponent<TextMeshProUGUI>();
        // Both fields hold the same component, so ChangeChoins writes the same text to it twice.
        tmpLabel = transform.GetComponent<TextMeshProUGUI>();
        if (shop != null)
        {
            switch (myCoinType)
            {
                case CoinType.Crystal:
                    ChangeChoins(shop.Crystals);
                    break;
                case CoinType.Chip:
                    ChangeChoins(shop.Chips);
                    break;
                default:
                    break;
            }
        }
        else
        {
            // This fallback shows the coin type chosen by myCoinType.
            GameManager gm = FindObjectOfType<GameManager>();

            if (gm != null)
            {
                shop = gm.pnlShop.GetComponent<Shop>();

                // Any type other than Chip uses the crystal count here.
                ChangeChoins(myCoinType == CoinType.Chip ? shop.Chips : shop.Crystals);
            }
        }

    }

    public void ChangeChoins(int coins)
    {
        // A null label is skipped, so a missing component makes the call do nothing instead of
        // throwing.
        if (coinsLabel != null)
        {
            coinsLabel.text = coins.ToString();
        }

        if (tmpLabel != null)
        {
            tmpLabel.text = coins.ToString();
        }
    }
}

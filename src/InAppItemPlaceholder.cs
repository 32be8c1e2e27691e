/*
 * Fills one shop entry from an in-app purchase record by naming the market item after its SKU,
 * loading its picture from Resources and showing its price. The consumable overload also shows the
 * coin amount, while the non-consumable overload sets the nonConsumable flag and hides the coin
 * label along with its "Sprite" sibling. Start and both overloads set the world z of this object
 * and every child to 0.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InAppItemPlaceholder : MonoBehaviour
{
    public MarketItem marketItem;
    public Image sprite;
    public TextMeshProUGUI price;
    public TextMeshProUGUI coins;

    public bool nonConsumable;

    void Start ()
    {
        // GetComponentsInChildren includes this object's own transform, so the root is flattened
        // as well as each child.
        Transform[] transforms = GetComponentsInChildren<Transform>();
        for (int i = 0;i < transforms.Length;i++)
        {
            transforms[i].position = new Vector3(transforms[i].position.x, transforms[i].position.y, 0);
        }
    }

    public void SetInAppData(InAppItem inAppItem)
    {
        // The SKU becomes the market item's object name.
        marketItem.transform.name = inAppItem.Sku_item;

        sprite.sprite = Resources.Load<Sprite>(inAppItem.PathToPicture);
        price.text = inAppItem.Price;
        coins.text = inAppItem.Coins.ToString();

        Transform[] transforms = transform.GetComponentsInChildren<Transform>();
        foreach(Transform t in transforms)
        {
            t.position = new Vector3(t.position.x, t.position.y, 0);
        }
    }
    public void SetInAppData(InAppNonConsumable inAppItem)
    {
        // Only this overload sets the flag; the consumable overload leaves it at its current
        // value.
        nonConsumable = true;
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);

        marketItem.transform.name = inAppItem.Sku_item;

        sprite.sprite = Resources.Load<Sprite>(inAppItem.PathToPicture);
        price.text = inAppItem.Price;
        coins.gameObject.SetActive(false);
        // Looks up the object named "Sprite" under the coin label's parent, so it is hidden
        // together with the label.
        coins.transform.parent.Find("Sprite").gameObject.SetActive(false);

        Transform[] transforms = transform.GetComponentsInChildren<Transform>();
        foreach (Transform t in transforms)
        {
            t.position = new Vector3(t.position.x, t.position.y, 0);
        }
    }
}

/*
 * Serializable record for one purchasable currency pack: amount granted, display price, store SKU,
 * picture path and an active flag, with a type tag saying whether it grants crystals or chips.
 * Plain properties wrap each private field so Unity's serializer still sees the fields.
 */
using System;
using UnityEngine;

[Serializable]
public class InAppItem
{
    public enum Type
    {
        Crystal,
        Chip
    }
    [SerializeField]
    private int coins;
    [SerializeField]
    private string price;
    [SerializeField]
    private string sku_item;
    [SerializeField]
    private string pictureSprite;
    [SerializeField]
    private bool active;
    public Type myType;
    public InAppItem()
    {
    }
    /// <summary>
    /// Items built here always start active; the parameterless constructor leaves active false and
    /// the strings null.
    /// </summary>
    public InAppItem(int tCoins, string tPrice, string tSku, string tPictureSprite)
    {
        coins = tCoins;
        price = tPrice;
        sku_item = tSku;
        pictureSprite = tPictureSprite;
        active = true;
    }
    public int Coins
    {
        get
        {
            return coins;
        }
        set
        {
            coins = value;
        }
    }
    public string Price
    {
        get
        {
            return price;
        }
        set
        {
            price = value;
        }
    }
    public string Sku_item
    {
        get
        {
            return sku_item;
        }
        set
        {
            sku_item = value;
        }

    }
    /// <summary>
    /// Exposes the pictureSprite field under a different name.
    /// </summary>
    public string PathToPicture
    {
        get
        {
            return pictureSprite;
        }
        set
        {
            pictureSprite = value;
        }

    }
    public bool Active
    {
        get
        {
            return active;
        }
        set
        {
            active = value;
        }
    }
}   

/*
 * Serializable record for a non-consumable store offer: display price, numeric id, an InAppType
 * category, its own SKU, an active flag, a picture path and an array of further SKUs. Each private
 * field is serialized by Unity and mirrored by a public property; the type field is both public
 * and wrapped by Type, so either can change it.
 */
using System;
using UnityEngine;

[Serializable]
public class InAppNonConsumable
{
    [SerializeField]
    private string price;
    [SerializeField]
    private int id;
    [SerializeField]
    public InAppType type;
    [SerializeField]
    private string sku_item;
    [SerializeField]
    private bool active;
    [SerializeField]
    private string pictureSprite;
    [SerializeField]
    private string[] allSkus;
    public InAppNonConsumable()
    {
    }
    /// <summary>
    /// Offers made through this constructor begin active; the array reference is stored as given,
    /// so later changes to the caller's array show up here.
    /// </summary>
    public InAppNonConsumable(string tPrice, int tid, InAppType ttype, string tSku, string tPath, string[] tAllSkus)
    {
        price = tPrice;
        id = tid;
        type = ttype;
        sku_item = tSku;
        active = true;
        pictureSprite = tPath;
        allSkus = tAllSkus;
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
    public int Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
    public InAppType Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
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
    public string[] ALLSku_item
    {
        get
        {
            return allSkus;
        }
        set
        {
            allSkus = value;
        }
    }
}    

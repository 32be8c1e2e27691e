/*
 * Holds plain data for listing games and chests. BlockGame's constructor fills only the identity,
 * text, image, visibility and store fields. The promotion fields, sessions, myPlatform and iOSID
 * keep their defaults until they are set through properties or directly.
 */
using System;
using UnityEngine;

[Serializable]
public class BlockGame
{
    private int gameID;

    private string gameName;

    private string gameDescription;

    private string iTunesStore;

    private string androidBundleStore;

    private Sprite image;

    private bool visible;

    /// <summary>
    /// Stays false until IsPromoted is set, because the constructor never touches it.
    /// </summary>
    private bool promoted;

    private string promotionDescription;

    private MasterNotification.MasterNotificationVisibility promotionVisibility;

    /// <summary>
    /// Stays 0 until PromotionDays is assigned.
    /// </summary>
    private int promotionDays;

    private int sessions;

    private string promotionLink;

    /// <summary>
    /// A public field with no property and no constructor parameter, so callers must set it
    /// directly.
    /// </summary>
    public DataContainer.RatingPlatform myPlatform;

    public int iOSID;

    private string promotionBundleID;

    public string Description
    {
        get { return gameDescription; }
        set { gameDescription = value; }
    }

    public string Name
    {
        get { return gameName; }
        set { gameName = value; }
    }

    public string iTunesStoreLink
    {
        get { return iTunesStore; }
        set { iTunesStore = value; }
    }

    public string AndroidBundleStore
    {
        get { return androidBundleStore; }
        set { androidBundleStore = value; }
    }

    public Sprite Image
    {
        get { return image; }
        set { image = value; }
    }

    public bool IsVisible
    {
        get { return visible; }
        set { visible = value; }
    }

    public bool IsPromoted
    {
        get { return promoted; }
        set { promoted = value; }
    }

    public string PromotionDescription
    {
        get { return promotionDescription; }
        set { promotionDescription = value; }
    }

    public MasterNotification.MasterNotificationVisibility PromotionVisibility
    {
        get { return promotionVisibility; }
        set { promotionVisibility = value; }
    }

    /// <summary>
    /// Has no setter, so the ID given at construction cannot change afterwards.
    /// </summary>
    public int GameID
    {
        get { return gameID; }
    }

    public int PromotionDays
    {
        get { return promotionDays; }
        set { promotionDays = value; }
    }

    public int Sessions
    {
        get { return sessions; }
        set { sessions = value; }
    }

    public string PromotionLink
    {
        get { return promotionLink; }
        set { promotionLink = value; }
    }

    public string PromotionBundleID
    {
        get { return promotionBundleID; }
        set { promotionBundleID = value; }
    }

    /// <summary>
    /// The parameter order differs from the field order: the image and visibility come before both
    /// store strings, and iStore is stored in the field that iTunesStoreLink reads.
    /// </summary>
    public BlockGame(int gameID, string gameName, string gameDescription, Sprite imageSprite,
        bool isVisible, string iStore, string androidBundleStore)
    {
        this.gameID = gameID;
        this.gameName = gameName;
        this.gameDescription = gameDescription;
        this.image = imageSprite;
        this.visible = isVisible;
        this.iTunesStore = iStore;
        this.androidBundleStore = androidBundleStore;
    }
}

/// <summary>
/// Keeps four values in public fields set by the constructor, with Path and Picture stored as
/// strings and not resolved here.
/// </summary>
public class Chest
{
    public int ID;

    public string Name;

    public string Path;

    public string Picture;

    public Chest(int chestID, string chestName, string chestPath, string chestPicture)
    {
        ID = chestID;
        Name = chestName;
        Path = chestPath;
        Picture = chestPicture;
    }
}

using P31RestKit;
using Photon;
using System;
using UnityEngine;
using UnityEngine.UI;
public enum MyAiBehaviour
{
    AnimationController,
    MecanimControllerAnimBased,
    MecanimControllerAnimBasedCampaign,
    MecanimControllerAnimBasedHnS,
    MecanimController,
    GuardMecanim,
    SurvivalPlayer,
    Rex,
    Triceratops,
    Raptor,
    Deer,
    Guard,
    Bear,
    Wolf,
    NavMeshPathFollow
}
/// <summary>
/// Enum ModType
/// </summary>
public enum ModType
{
    /// <summary>
    /// Values start at 1, so a default of 0 matches no mode.
    /// </summary>
    shooter = 1,
    HnS = 2,
    campaign = 3,
    levelEditor=4,
    carting=5,
    hunter = 6,
    tempCampaign=7,
    ls=8,
    eggHunt=9
};

public enum InAppType
{
    /// <summary>
    /// Zero is None, so an unset value means no purchase.
    /// </summary>
    None = 0,
    Weapon = 1,
    Map = 2,
    Ads = 3,
};
public enum FolderName
{
    /// <summary>
    /// The explicit values run from 0 to 6 without gaps.
    /// </summary>
    Maps=0,
    Characters=1,
    Monsters=2,
    Canvases=3,
    Weapons=4,
    Skins=5,
    Other=6
}

public enum CampaigneType
{
    /// <summary>
    /// Zero is none, the default for an unset campaign goal.
    /// </summary>
    none=0,
    surviveTime=1,
    timeDelay=2,
    killInTime=3,
    weaponLimit=4,
    healthLimit=5,
    exitTrigger=6,
    saveSomeone=7,
    killSpecificInTime=8,
    killMoreWithSpecificWeapon=9,
    killSpecificWithSpecificWeapon=10,
    iCanDieNTimes=11
}
public enum StateOFCampain
{
    /// <summary>
    /// The values follow the lifecycle: Await, then InProgress, then Finished.
    /// </summary>
    Await = 0, InProgress = 1, Finished = 2,
}

public enum CollectableCampaigneType
{
    none=0,weapon=1,model=2,modelQuest=3,player=4,monster=5
}
public enum CollectableCondition
{
    /// <summary>
    /// Zero is none, so an unset condition asks for nothing.
    /// </summary>
    none,//No need to fulfile condition
    GiveAway,//Used for weapons
    KillMe,//Displayed as Kill Me objects
    TalkWithMeAndKillMe, //Displayed as frendly gameobjects (Unmovable ones) After that enemy should appear
    Talk,//same as above just without killing anyone
    ShootAtMe,//Only display target on object, like
    Finish//well...you need to finish campaign
}
/// <summary>
/// Category of item, Body, Herd, Boots etc...
/// </summary>
public enum CollectableItemType
{
    /// <summary>
    /// Zero is none, so an unset item has no category.
    /// </summary>
    none,
    hat,
    body,
    pants,
    shield,
    weapon,
    belt,
    ring,
    boots,
    collectabless,
    model,
    character,
    path,
    cinematic,
    PathCharacter
}

public enum SuplementType
{
    Bullet,Coin,MedicKit
}

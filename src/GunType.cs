/*
 * Defines gun type values and three view directions.
 */
using UnityEngine;

public enum GunType
{ 
    Hand=0,Pistol,Shotgun,Rifle,Sniper,RocketLauncher,Bomb,MachineGun,GrenadeLauncher,nesto,
    Knife=10,
    /// <summary>
    /// Tesla starts at 15, so the following members run 16 to 21.
    /// </summary>
    Tesla = 15, ForceLightning, StaffShooting, ThunderSword,
    nestoNesto, Dynamite, Egg,
    nestoNestoNesto = 11
}

/// <summary>
/// Smer gledanja.
/// </summary>
public enum Directions
{
    Forward, Right, Up
}

/*
 * Defines detector sides and an interface driving shoot, reload and avatar animations.
 */
using UnityEngine;


public enum Detector
{
    Front,Back,Side
}
public interface IAnimConnector
{
    void Shoot();
    void ReloadWeapon();
    void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con);
}

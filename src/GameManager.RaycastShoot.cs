/*
 * Resolves one shot of the local player's selected gun by casting rays from a camera through a
 * jittered screen point and applying the result to whatever is hit. RaycastShoot fires a single
 * ray for most guns and six pellet rays for the shotgun. It then dispatches on the hit object's
 * tag to damage players, apply boosted damage on "TemeColider" hits, damage "Enemy" objects,
 * trigger a "Barrel", or place a bullet-hole decal from a pooled array. The aim point comes from
 * the GetSpotByAccuracy helpers, which all read the shared accuracyIncrementor field; the shotgun
 * helper also raises it for each pellet, and RaycastShoot lowers it again after the six pellets.
 * Kills made from more than 15 units away advance an achievement counter.
 */
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Fires once and returns nothing. Every effect happens through calls on hit objects, through
    /// pooled decals, or, for the shotgun, through changes to the accuracyIncrementor field.
    /// </summary>
    public void RaycastShoot()
    {
        // Builds a mask of every layer except Ignore Raycast and "Hero".
        // Physics.IgnoreRaycastLayer is already a bit mask, the Hero layer index is shifted into a
        // bit, and the OR of the two is inverted. Both main ray paths use this mask, so colliders
        // on the Hero layer neither block nor receive these shots. NameToLayer returns -1 for an
        // unknown name, and C# masks the shift count to five bits, so 1 << -1 would clear bit 31
        // instead.
        int layerMask = ~(Physics.IgnoreRaycastLayer | (1 << LayerMask.NameToLayer("Hero")));

        // Every gun type other than GunType.Shotgun fires a single ray here; the shotgun goes to
        // the else branch further down, which fires six.
        if (gunSelected.Type != GunType.Shotgun)
        {
            // Declared without a value; each of the three branches below assigns it, which the
            // compiler requires before the ray is used.
            Ray ray;
            // The ray source is chosen in priority order. VR wins over the third-person flag, so
            // with isVR set the main camera and the VR aim point are used even when
            // Constants.TPS_CAMERA is true. Only the non-VR third-person case casts from
            // character.cameraTPS.
            if (Helpers.DataCont.isVR)
            {
                ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(GetSpotByAccuracyVR());
            }
            else if (!Constants.TPS_CAMERA)
            {
                ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(GetSpotByAccuracy());
            }
            else
            {
                ray = character.cameraTPS.ScreenPointToRay(GetSpotByAccuracy());
            }

            // Editor visual aid only: draws the ray 10000 units long for 10 seconds with depth
            // testing off, so it stays visible through geometry. It has no effect on the hit test.
            Debug.DrawRay(ray.origin, ray.direction * 10000, Color.red, 10, false);

            RaycastHit hitinfo;
            // Unlimited range with the layer mask built above. When nothing is hit, the shot has
            // no effect at all, not even a bullet hole.
            if (Physics.Raycast(ray, out hitinfo, Mathf.Infinity, layerMask))
            {
                // Dispatch uses the tag of hitinfo.transform. Unity sets this to the Rigidbody's
                // transform when the hit collider has one, and to the collider's own transform
                // otherwise. Tags not listed below fall to the default decal branch.
                switch (hitinfo.transform.tag)
                {
                    // "PathFollower" and "Player" share one handler, which applies the gun's base
                    // damage to the HealthAndDamage on the hit transform itself.
                    case "PathFollower":
                    case "Player":
                        // Blood is spawned at the hit point before the shooter check, so it
                        // appears even when the ray hits the shooter object.
                        ShowBlood(hitinfo.point);
                        // Skips damage when the hit object is the shooter field's object. The
                        // comparison uses the hit transform's own GameObject, not its root.
                        if (hitinfo.transform.gameObject != shooter)
                        {
                            // Every branch below dereferences temp without a null check, so this
                            // handler depends on objects with these tags carrying HealthAndDamage
                            // on the same transform.
                            HealthAndDamage temp = hitinfo.transform.GetComponent<HealthAndDamage>();
                            // Distance is measured from the target to character, not to the
                            // shooter object. It is used only for the long-range kill achievement
                            // check.
                            float tempDist = Vector3.Distance(hitinfo.transform.position, character.transform.position);

                            // With deathmatch off, damage needs opposite teams, and only the two
                            // pairings below do anything. Any other combination, including the
                            // same team or a team value outside 1 and 2, leaves the hit with no
                            // hit cross, no damage and no achievement.
                            if (!Constants.DEATHMACH)
                            {
                                // Target is on team 2 and the local player is on team 1.
                                if (temp.myTeam == 2 && Constants.TEAM_PLAYER == 1)
                                {
                                    // Unity's implicit bool is true when MyGuardCharConnector is
                                    // assigned and not destroyed. In that case a target whose
                                    // connector is that same object is spared. When no guard
                                    // connector is set, the else branch damages the target with no
                                    // such exclusion.
                                    if (character.MyGuardCharConnector)
                                    {
                                        if (character.MyGuardCharConnector != temp.connector)
                                        {
                                            // Feedback is shown before the damage call and always
                                            // uses the gun's base damage value.
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            // The attacker name is assigned before JustHited runs,
                                            // so anything inside that call that reads myAttacker
                                            // already sees the name from Helpers.GetShooter().
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            // Networked damage path. It passes the base damage,
                                            // the GetHited result computed from the shooter's
                                            // transform to the hit transform, and
                                            // Helpers.NetViewID.
                                            temp.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hitinfo.transform), Helpers.NetViewID);
                                            // Health is read right after the damage call. A value
                                            // at or below zero, with the target more than 15 units
                                            // from character, counts as a long-range kill and adds
                                            // progress 1, 1 to the Others achievement. Example: a
                                            // target 20 units away left at 0 health qualifies; one
                                            // exactly 15 units away does not, because the test is
                                            // strictly greater.
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Same steps as the guarded branch above, but with no
                                        // exclusion, because no guard connector is assigned.
                                        ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                        temp.myAttacker = Helpers.GetShooter().name;
                                        temp.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hitinfo.transform), Helpers.NetViewID);
                                        if (temp.Health <= 0 && tempDist > 15)
                                        {
                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                        }
                                    }
                                }
                                else if (temp.myTeam == 1 && Constants.TEAM_PLAYER == 2)
                                {
                                    if (character.MyGuardCharConnector)
                                    {
                                        if (character.MyGuardCharConnector != temp.connector)
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            temp.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hitinfo.transform), Helpers.NetViewID);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                        temp.myAttacker = Helpers.GetShooter().name;
                                        temp.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hitinfo.transform), Helpers.NetViewID);
                                        if (temp.Health <= 0 && tempDist > 15)
                                        {
                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // In deathmatch mode the team values are ignored entirely. Only
                                // the guard-connector exclusion and the choice between
                                // single-player and networked damage remain.
                                if (Constants.IS_SINGLE_PLAYER)
                                {
                                    if (character.MyGuardCharConnector)
                                    {
                                        if (character.MyGuardCharConnector != temp.connector)
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            // The single-player damage call takes the gun damage
                                            // and a constant 1, with no GetHited result and no
                                            // network view ID.
                                            temp.JustHitedSinglePlayer(gunSelected.Damage, 1);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                        temp.myAttacker = Helpers.GetShooter().name;
                                        temp.JustHitedSinglePlayer(gunSelected.Damage, 1);
                                        if (temp.Health <= 0 && tempDist > 15)
                                        {
                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                        }
                                    }

                                }
                                else
                                {
                                    // Multiplayer deathmatch uses the same networked JustHited
                                    // call as the team modes.
                                    if (character.MyGuardCharConnector)
                                    {
                                        if (character.MyGuardCharConnector != temp.connector)
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            temp.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hitinfo.transform), Helpers.NetViewID);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                        temp.myAttacker = Helpers.GetShooter().name;
                                        temp.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hitinfo.transform), Helpers.NetViewID);
                                        if (temp.Health <= 0 && tempDist > 15)
                                        {
                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                        }
                                    }

                                }
                            }
                        }
                        break;

                    // "TemeColider" hits apply boosted damage to the HealthAndDamage on the hit
                    // object's root and show a head-hit notification. Unlike the Player case, no
                    // blood effect is spawned here.
                    case "TemeColider":
                        // The shooter check compares the root's GameObject, so a hit on any child
                        // in the shooter's hierarchy is ignored.
                        if (hitinfo.transform.root.gameObject != shooter)
                        {
                            // Both the damage target and the distance use the root transform, not
                            // the child collider that was actually hit.
                            HealthAndDamage temp = hitinfo.transform.root.GetComponent<HealthAndDamage>();
                            float tempDist = Vector3.Distance(hitinfo.transform.root.position, character.transform.position);

                            if (!Constants.DEATHMACH)
                            {
                                if (temp.myTeam == 2 && Constants.TEAM_PLAYER == 1)
                                {
                                    if (character.MyGuardCharConnector)
                                    {
                                        if (character.MyGuardCharConnector != temp.connector)
                                        {
                                            // The hit cross still receives the hit child transform
                                            // and the base damage, while the damage call below
                                            // receives the boosted value.
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            // Damage is multiplied by 1.3 and truncated toward
                                            // zero by the int cast. Example: 25 * 1.3f is about
                                            // 32.49, so 32 is applied. GetHited here takes the
                                            // root transform as its target.
                                            temp.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hitinfo.transform.root), Helpers.NetViewID);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                            // Both branches send the same text with the root's
                                            // name. Only the last flag differs: it is true when
                                            // the target connector's Character is not marked
                                            // isCharacter, and false when it is.
                                            if (!temp.connector.Character.isCharacter)
                                            {
                                                ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, true);
                                            }
                                            else
                                                ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, false);
                                        }
                                    }
                                    else
                                    {
                                        ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                        temp.myAttacker = Helpers.GetShooter().name;
                                        temp.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hitinfo.transform.root), Helpers.NetViewID);
                                        // The headshot announcer line plays only in branches where
                                        // no guard connector is assigned; the guarded branches
                                        // skip it.
                                        cAudio.PlayAnnouncer("voice_headshot");
                                        if (temp.Health <= 0 && tempDist > 15)
                                        {
                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                        }
                                        if (!temp.connector.Character.isCharacter)
                                        {
                                            ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, true);
                                        }
                                        else
                                            ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, false);
                                    }
                                }
                                else if (temp.myTeam == 1 && Constants.TEAM_PLAYER == 2)
                                {
                                    // Same as the team-2 headshot branch, with the teams swapped.
                                    if (character.MyGuardCharConnector)
                                    {
                                        if (character.MyGuardCharConnector != temp.connector)
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            temp.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hitinfo.transform.root), Helpers.NetViewID);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                            if (!temp.connector.Character.isCharacter)
                                            {
                                                ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, true);
                                            }
                                            else
                                                ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, false);
                                        }
                                    }
                                    else
                                    {
                                        ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                        temp.myAttacker = Helpers.GetShooter().name;
                                        temp.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hitinfo.transform.root), Helpers.NetViewID);
                                        cAudio.PlayAnnouncer("voice_headshot");
                                        if (temp.Health <= 0 && tempDist > 15)
                                        {
                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                        }
                                        if (!temp.connector.Character.isCharacter)
                                        {
                                            ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, true);
                                        }
                                        else
                                            ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, false);
                                    }
                                }
                            }
                            else
                            {
                                // Deathmatch headshot handling mirrors the Player case. Single
                                // player calls JustHitedSinglePlayer with the boosted damage, and
                                // multiplayer uses JustHited.
                                if (Constants.IS_SINGLE_PLAYER)
                                {
                                    if (character.MyGuardCharConnector)
                                    {
                                        if (character.MyGuardCharConnector != temp.connector)
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            // JustHitedSinglePlayer receives the boosted value
                                            // along with the same constant 1 used for unboosted
                                            // hits.
                                            temp.JustHitedSinglePlayer((int)(gunSelected.Damage * 1.3f), 1);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                            if (!temp.connector.Character.isCharacter)
                                            {
                                                ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, true);
                                            }
                                            else
                                                ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, false);
                                        }
                                    }
                                    else
                                    {
                                        ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                        temp.myAttacker = Helpers.GetShooter().name;
                                        temp.JustHitedSinglePlayer((int)(gunSelected.Damage * 1.3f), 1);
                                        cAudio.PlayAnnouncer("voice_headshot");
                                        if (temp.Health <= 0 && tempDist > 15)
                                        {
                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                        }
                                        if (!temp.connector.Character.isCharacter)
                                        {
                                            ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, true);
                                        }
                                        else
                                            ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, false);
                                    }
                                }
                                else
                                {
                                    if (character.MyGuardCharConnector)
                                    {
                                        if (character.MyGuardCharConnector != temp.connector)
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            // The multiplayer deathmatch headshot uses the
                                            // networked call with the boosted value and the root
                                            // as GetHited's target.
                                            temp.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hitinfo.transform.root), Helpers.NetViewID);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                            if (!temp.connector.Character.isCharacter)
                                            {
                                                ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, true);
                                            }
                                            else
                                                ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, false);
                                        }
                                    }
                                    else
                                    {
                                        ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                        temp.myAttacker = Helpers.GetShooter().name;
                                        temp.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hitinfo.transform.root), Helpers.NetViewID);
                                        cAudio.PlayAnnouncer("voice_headshot");
                                        if (temp.Health <= 0 && tempDist > 15)
                                        {
                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                        }
                                        if (!temp.connector.Character.isCharacter)
                                        {
                                            ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, true);
                                        }
                                        else
                                            ChickNotification("You hit his head! " + hitinfo.transform.root.name, true, true, false);
                                    }
                                }
                            }
                        }
                        break;

                    // "Enemy" objects receive damage through SendMessage. DontRequireReceiver
                    // keeps Unity from raising an error when no component on that object has a
                    // GetDamaged method. This damage is neither team-checked nor boosted.
                    case "Enemy":
                        hitinfo.transform.SendMessage("GetDamaged", gunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                        // EnemyHp is read right after the message without a null check, so
                        // Enemy-tagged objects depend on carrying it. The same more-than-15-units
                        // kill rule from the Player case applies here.
                        EnemyHp enemy = hitinfo.transform.gameObject.GetComponent<EnemyHp>();
                        float enemyDist = Vector3.Distance(hitinfo.transform.position, character.transform.position);
                        if (enemy.Health <= 0 && enemyDist > 15)
                        {
                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                        }
                        break;
					// Barrel hits log "yes" to the console and hand the hit object to the
					// FuelBarrelRPC on its parent. That parent must exist and hold the component.
					case "Barrel":
						print ("yes");
						hitinfo.transform.parent.gameObject.GetComponent<FuelBarrelRPC>().CheckForBarrel (hitinfo.transform.gameObject);
						break;
                    // Any other tag counts as a surface hit and may get a bullet-hole decal, but
                    // only when a pool array has been assigned.
                    default:
                        if (bulletHolePool != null)
                        {
                            // A second ray along the same path decides where the decal goes,
                            // limited to 100 units and to the "Teren" layer, and it overwrites
                            // hitinfo. The decal lands on the first Teren collider along the ray
                            // within that range, whatever the first hit was, and no decal appears
                            // if there is none.
                            LayerMask mask = LayerMask.GetMask("Teren");
                            if (Physics.Raycast(ray, out hitinfo, 100, mask))
                            {
                                // Linear search for the first inactive pooled object, starting
                                // again from index 0 on every shot.
                                int i = -1;
                                bool isFind = false;

                                // The loop stops either at the first inactive entry or at the last
                                // index. Example with three entries: active, inactive, active
                                // stops at i = 1. With all three active, the loop reaches i = 2
                                // with nothing found, so i is reset to -1.
                                do
                                {
                                    i++;
                                    if (!bulletHolePool[i].activeInHierarchy)
                                        isFind = true;

                                    // When the last entry is reached without a free one, isFind is
                                    // forced true only to end the loop, and i = -1 records that no
                                    // slot is free.
                                    if (i == bulletHolePool.Length - 1)
                                        if (!isFind)
                                        {
                                            isFind = true;
                                            i = -1;
                                        }

                                } while (!isFind);

                                // When every pooled decal is already active, nothing is placed;
                                // existing holes are not recycled.
                                if (i >= 0)
                                {
                                    Transform trans = bulletHolePool[i].transform;

                                    // Moves the decal 0.01 units off the surface along the normal,
                                    // so it sits in front of the surface rather than inside it.
                                    trans.position = hitinfo.point + hitinfo.normal * .01f;
                                    // Rotates the decal so its -forward axis points along the
                                    // surface normal, which leaves its forward axis pointing into
                                    // the surface.
                                    trans.rotation = Quaternion.FromToRotation(-Vector3.forward, hitinfo.normal);
                                    // Set before reparenting. Assigning parent keeps world
                                    // position, rotation and scale, so this local scale is
                                    // interpreted against whatever parent the pooled object had at
                                    // this moment.
                                    trans.localScale = new Vector3(.2169294f, .2169294f, .2169294f);

                                    // Parenting to the hit transform makes the decal follow that
                                    // object if it moves.
                                    trans.parent = hitinfo.transform;

                                    // Activating the decal last marks this slot as in use, so
                                    // later searches skip it until something deactivates it.
                                    trans.gameObject.SetActive(true);
                                }
                            }
                        }
                        break;
                }
            }
        }
        else
        {

            // Shotgun path: six pellet rays, each from its own jittered aim point. Each pellet
            // resolves its hit independently, so one target can be damaged up to six times per
            // shot.
            for (int i = 0; i < 6; i++)
            {
                Ray ray;
                // Unlike the single-shot path, there is no VR branch here. The ray comes from
                // character.cameraTPS in third-person mode and from the main camera otherwise.
                if (Constants.TPS_CAMERA)
                {
                    // GetSpotByAccuracyShotgun is called once per pellet and raises
                    // accuracyIncrementor each time, so later pellets spread wider.
                    ray = character.cameraTPS.ScreenPointToRay(GetSpotByAccuracyShotgun());
                }
                else
                {
                    ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(GetSpotByAccuracyShotgun());

                }
                RaycastHit hitinfo;
                
                // Pellets reach only 50 units, where single shots have unlimited range. A pellet
                // that hits nothing within that range does nothing.
                if (Physics.Raycast(ray, out hitinfo, 50, layerMask))
                {
                    switch (hitinfo.transform.tag)
                    {
                        // This shotgun case has no shooter check and handles the Player and
                        // PathFollower tags. There is also no blood effect on this path.
                        case "PathFollower":
                        case "Player":
                        {
                            // Same component lookup and distance as the single-shot Player case.
                            // The team, guard and deathmatch branches below match it step for
                            // step, with base damage applied per pellet.
                            HealthAndDamage temp = hitinfo.transform.GetComponent<HealthAndDamage>();
                            float tempDist = Vector3.Distance(hitinfo.transform.position, character.transform.position);
                            if (!Constants.DEATHMACH)
                            {
                                if (temp.myTeam == 2 && Constants.TEAM_PLAYER == 1)
                                {
                                    if (character.MyGuardCharConnector)
                                    {
                                        if (character.MyGuardCharConnector != temp.connector)
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            temp.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hitinfo.transform), Helpers.NetViewID);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                        temp.myAttacker = Helpers.GetShooter().name;
                                        temp.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hitinfo.transform), Helpers.NetViewID);
                                        if (temp.Health <= 0 && tempDist > 15)
                                        {
                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                        }
                                    }
                                }
                                else if (temp.myTeam == 1 && Constants.TEAM_PLAYER == 2)
                                {
                                    if (character.MyGuardCharConnector)
                                    {
                                        if (character.MyGuardCharConnector != temp.connector)
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            temp.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hitinfo.transform), Helpers.NetViewID);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                        temp.myAttacker = Helpers.GetShooter().name;
                                        temp.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hitinfo.transform), Helpers.NetViewID);
                                        if (temp.Health <= 0 && tempDist > 15)
                                        {
                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (Constants.IS_SINGLE_PLAYER)
                                {
                                    if (character.MyGuardCharConnector)
                                    {
                                        if (character.MyGuardCharConnector != temp.connector)
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            temp.JustHitedSinglePlayer(gunSelected.Damage, 1);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                        temp.myAttacker = Helpers.GetShooter().name;
                                        temp.JustHitedSinglePlayer(gunSelected.Damage, 1);
                                        if (temp.Health <= 0 && tempDist > 15)
                                        {
                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                        }
                                    }

                                }
                                else
                                {
                                    if (character.MyGuardCharConnector)
                                    {
                                        if (character.MyGuardCharConnector != temp.connector)
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            temp.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hitinfo.transform), Helpers.NetViewID);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                        temp.myAttacker = Helpers.GetShooter().name;
                                        temp.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hitinfo.transform), Helpers.NetViewID);
                                        if (temp.Health <= 0 && tempDist > 15)
                                        {
                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                        }
                                    }

                                }
                            }
                            break;
                        }

                        case "TemeColider":
                            // The shooter check and the distance use the hit transform's parent,
                            // while HealthAndDamage comes from the root. These are the same object
                            // only when the collider sits directly under the root, and the parent
                            // must exist.
                            if (hitinfo.transform.parent.gameObject != shooter)
                            {
                                HealthAndDamage temp = hitinfo.transform.root.GetComponent<HealthAndDamage>();
                                float tempDist = Vector3.Distance(hitinfo.transform.parent.position, character.transform.position);
                                if (!Constants.DEATHMACH)
                                {
                                    if (temp.myTeam == 2 && Constants.TEAM_PLAYER == 1)
                                    {
                                        if (character.MyGuardCharConnector)
                                        {
                                            if (character.MyGuardCharConnector != temp.connector)
                                            {
                                                ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                                temp.myAttacker = Helpers.GetShooter().name;
                                                // Boosted damage as in the single-shot headshot
                                                // case, with GetHited targeting the parent
                                                // transform. The headshot announcer voice is not
                                                // played on this path.
                                                temp.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hitinfo.transform.parent), Helpers.NetViewID);
                                                if (temp.Health <= 0 && tempDist > 15)
                                                {
                                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            temp.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hitinfo.transform.parent), Helpers.NetViewID);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                        }
                                    }
                                    else if (temp.myTeam == 1 && Constants.TEAM_PLAYER == 2)
                                    {
                                        if (character.MyGuardCharConnector)
                                        {
                                            if (character.MyGuardCharConnector != temp.connector)
                                            {
                                                ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                                temp.myAttacker = Helpers.GetShooter().name;
                                                temp.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hitinfo.transform.parent), Helpers.NetViewID);
                                                if (temp.Health <= 0 && tempDist > 15)
                                                {
                                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            temp.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hitinfo.transform.parent), Helpers.NetViewID);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Deathmatch handling per pellet: single player uses
                                    // JustHitedSinglePlayer with the boosted value, and
                                    // multiplayer uses the networked call.
                                    if (Constants.IS_SINGLE_PLAYER)
                                    {
                                        if (character.MyGuardCharConnector)
                                        {
                                            if (character.MyGuardCharConnector != temp.connector)
                                            {
                                                ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                                temp.myAttacker = Helpers.GetShooter().name;
                                                temp.JustHitedSinglePlayer((int)(gunSelected.Damage * 1.3f), 1);
                                                if (temp.Health <= 0 && tempDist > 15)
                                                {
                                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            temp.JustHitedSinglePlayer((int)(gunSelected.Damage * 1.3f), 1);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        if (character.MyGuardCharConnector)
                                        {
                                            if (character.MyGuardCharConnector != temp.connector)
                                            {
                                                ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                                temp.myAttacker = Helpers.GetShooter().name;
                                                temp.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hitinfo.transform.parent), Helpers.NetViewID);
                                                if (temp.Health <= 0 && tempDist > 15)
                                                {
                                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ShowHitCrossLocally(hitinfo.transform, gunSelected.Damage);
                                            temp.myAttacker = Helpers.GetShooter().name;
                                            temp.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hitinfo.transform.parent), Helpers.NetViewID);
                                            if (temp.Health <= 0 && tempDist > 15)
                                            {
                                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                                            }
                                        }
                                    }
                                }
                                // Sent once per pellet that passes the parent check. It runs after
                                // the damage branches whether or not any of them applied damage,
                                // uses the parent's name, and always passes false as the last
                                // flag.
                                ChickNotification("You hit his head! " + hitinfo.transform.parent.name, true, true, false);
                            }
                            break;

                        // Same as the single-shot Enemy case, run per pellet with base damage and
                        // no team check.
                        case "Enemy":
                            hitinfo.transform.SendMessage("GetDamaged", gunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                            EnemyHp enemy = hitinfo.transform.gameObject.GetComponent<EnemyHp>();
                            float enemyDist = Vector3.Distance(hitinfo.transform.position, character.transform.position);
                            if (enemy.Health <= 0 && enemyDist > 15)
                            {
                                Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1);
                            }
                            break;

                        default:
                            // A decal needs both an assigned pool and a Teren hit within 100
                            // units. The search and placement that follow match the single-shot
                            // default case, using j as the index.
                            LayerMask mask = LayerMask.GetMask("Teren");
                            if (bulletHolePool != null && Physics.Raycast(ray, out hitinfo, 100, mask))
                            {
                                int j = -1;
                                bool isFind = false;

                                do
                                {
                                    j++;
                                    // Same scan as the single-shot decal search: it stops at the
                                    // first inactive entry, or sets j to -1 when the last entry is
                                    // also active.
                                    if (!bulletHolePool[j].activeInHierarchy)
                                        isFind = true;

                                    if (j == bulletHolePool.Length - 1)
                                        if (!isFind)
                                        {
                                            isFind = true;
                                            j = -1;
                                        }

                                } while (!isFind);

                                if (j >= 0)
                                {
                                    Transform trans = bulletHolePool[j].transform;

                                    // Placement matches the single-shot decal: offset along the
                                    // normal, aligned to it, given a fixed scale, parented to the
                                    // Teren hit, then activated.
                                    trans.position = hitinfo.point + hitinfo.normal * .01f;
                                    trans.rotation = Quaternion.FromToRotation(-Vector3.forward, hitinfo.normal);
                                    trans.localScale = new Vector3(.2169294f, .2169294f, .2169294f);

                                    trans.parent = hitinfo.transform;

                                    trans.gameObject.SetActive(true);
                                }
                            }
                            break;
                    }

                }
            }
            // Subtracts the six 1.2 increments made by GetSpotByAccuracyShotgun, so the shot
            // leaves accuracyIncrementor where it started. Example from 10: the pellets use 11.2
            // through 17.2, and 17.2 - 7.2 returns the value to 10. If the cap is reached, the
            // increments add up to less: from 95 the value climbs through 96.2, 97.4, 98.6 and
            // 99.8, then clamps to 100 twice, so the shot ends at about 92.8.
            accuracyIncrementor -= 7.2f;
        }
    }
    /// <summary>
    /// Aim point for single shots: the screen centre shifted by a random whole-pixel offset of up
    /// to accuracyIncrementor on each axis. This method only reads the field and never changes it.
    /// </summary>
    public Vector2 GetSpotByAccuracy()
    {
        // Integer division happens before the Vector2 conversion, so odd sizes round down.
        // Example: a 1921-pixel-wide screen gives x = 960.
        Vector2 spot = new Vector2(Screen.width / 2, Screen.height / 2);
        // The float overload of Random.Range includes both ends, and each axis is drawn separately
        // and then rounded. Example: accuracyIncrementor 10 on a 1920x1080 screen gives x in
        // 950..970 and y in 530..550. With accuracyIncrementor at 0, the spot is exactly the
        // centre.
        Vector2 shakeOffset = new Vector2(Mathf.RoundToInt(Random.Range(-this.accuracyIncrementor, this.accuracyIncrementor)), Mathf.RoundToInt(Random.Range(-this.accuracyIncrementor, this.accuracyIncrementor)));
        spot += shakeOffset;
        return spot;
    }
    /// <summary>
    /// Same jitter as GetSpotByAccuracy, but centred at a quarter of the screen width, which is the
    /// horizontal middle of the left half, and at half the height.
    /// </summary>
    public Vector2 GetSpotByAccuracyVR()
    {
        Vector2 spot = new Vector2(Screen.width / 4, Screen.height / 2);
        Vector2 shakeOffset = new Vector2(Mathf.RoundToInt(Random.Range(-this.accuracyIncrementor, this.accuracyIncrementor)), Mathf.RoundToInt(Random.Range(-this.accuracyIncrementor, this.accuracyIncrementor)));
        spot += shakeOffset;
        return spot;
    }
    /// <summary>
    /// Pellet aim point. It raises the shared accuracyIncrementor by 1.2 before using it, capped at
    /// 100, so each call both reads and changes state. The 7.2 subtraction in RaycastShoot matches
    /// exactly six such calls per shot.
    /// </summary>
    private Vector2 GetSpotByAccuracyShotgun()
    {
        this.accuracyIncrementor += 1.2f;
        // Only the upper end is clamped here; this method sets no lower bound on
        // accuracyIncrementor.
        if (this.accuracyIncrementor >= 100)
        {
            this.accuracyIncrementor = 100;
        }
        Vector2 spot = new Vector2(Screen.width / 2, Screen.height / 2);
        // Pellet spread is three times the single-shot spread. Example: with accuracyIncrementor
        // at 20 after the increment, each axis offset falls in -60..60 pixels; at the cap of 100
        // it reaches -300..300.
        Vector2 shakeOffset = new Vector2(Mathf.RoundToInt(Random.Range(-3 * this.accuracyIncrementor, 3 * this.accuracyIncrementor)), Mathf.RoundToInt(Random.Range(-3 * this.accuracyIncrementor, 3 * this.accuracyIncrementor)));
        spot += shakeOffset;
        return spot;
    }
}

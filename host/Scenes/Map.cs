// A map scene (1-3): the scripts src/ finds there.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly Root[] Map =
        {
            // The HUD's radar (it deactivates itself in single player) stands where the HUD holds it, not on GameManager.
            new Root("DF2Canvas_Game/pnlHud/Radar", null, typeof(RadarUGUI)),
            // Where players and bots appear (GameManager.GetSpawnPositions finds every SpawnPosition), apart from the campaign
            // items that the data places at the middle of the map.
            new Root("SpawnPos/red/0", null, typeof(SpawnPosition)) { Set = "TeamColor=Red", Position = new Vector3(0, 0, -30) },
            new Root("SpawnPos/blue/0", null, typeof(SpawnPosition)) { Set = "TeamColor=Blue", Position = new Vector3(0, 0, 30) },
            // Where the campaign puts the player at a level's start (CampaignManager), off the items at the middle.
            new Root("CampaignePlayerStartPosition", null) { Position = new Vector3(0, 0, -15) },
            // The server object of a map started without the menu's (survival: the menu destroyed it); a copy beside the
            // menu's kept one removes itself.
            new Root("ServerCore", "ServerCore", typeof(NetworkView), typeof(PlayerDatabase), typeof(ServerControl)),
            // Single-player bots take their names from the scene's EnemyGenerator (HealthAndDamage.Initialize).
            new Root("EnemyGenerator", null, typeof(EnemyGenerator)),
            // The HUD's quest log hides itself in its Awake, which runs before GameManager's Awake turns the HUD off and on.
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog", null, typeof(GuiQuestLogManager)),
            // GameManager finds its Shop on its own object (a picked-up gun goes through Shop.ActivatedGun), and the Shop finds the
            // AutorizationController that sends the new balance.
            // Tagged "manager" (HealthAndDamage and PlayerDatabase find it by tag); its camera and tracked attacker are set at
            // run time.
            new Root("GameManager", "manager", typeof(NetworkView), typeof(AutorizationController), typeof(Shop), typeof(GameManager)) { Set = "TPS_Camera=null;tmpTrackedPlayer=null" },
            new Root("Main Camera", "MainCamera", typeof(Camera), typeof(AudioListener), typeof(CameraAudio)),
            // The global notification label fades in and out with its two tweens; the coins panel's grid.
            new Root("DF2Canvas_Game/pnlGNotification/lblGNotificationText1", null, typeof(BGTween), typeof(BGTween)),
            new Root("DF2Canvas_Game/pnlCoins/ScrollPanelContainerPadding/ScrollPanelContainer/Child0", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler)) { Set = "isGrid=true" },
            // The HUD's weapon list and the quick-bar slots First ... Nine, each in the bar (hide-and-seek hides their parent), marked
            // as the bar's (a tap selects the slot's gun, a drop fills it).
            new Root("DF2Canvas_Game/pnlHud/pnlWeapons/spnlWeaponsContainer/spnlWeapons", null, typeof(ActiveGuns)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/First", null, typeof(InventoryItem)) { Set = "fromScrollerBar=true" },
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Two", null, typeof(InventoryItem)) { Set = "fromScrollerBar=true" },
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Three", null, typeof(InventoryItem)) { Set = "fromScrollerBar=true" },
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Four", null, typeof(InventoryItem)) { Set = "fromScrollerBar=true" },
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Five", null, typeof(InventoryItem)) { Set = "fromScrollerBar=true" },
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Six", null, typeof(InventoryItem)) { Set = "fromScrollerBar=true" },
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Seven", null, typeof(InventoryItem)) { Set = "fromScrollerBar=true" },
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Eight", null, typeof(InventoryItem)) { Set = "fromScrollerBar=true" },
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Nine", null, typeof(InventoryItem)) { Set = "fromScrollerBar=true" },
            // Hide-and-seek hiding spots (GameManager finds "SniperPos" and picks among its children).
            new Root("SniperPos/Spot1", null),
            new Root("SniperPos/Spot2", null),
            new Root("SniperPos/Spot3", null),
            // The HUD's look pad over the whole screen (1280x720; a drag turns the player and tilts the camera, a tap outside the
            // joystick shoots in hide-and-seek), the quick bar's drag cursor and the ability button.
            new Root("DF2Canvas_Game/pnlHud/pnlLook", null, typeof(RectTransform), typeof(ControlY), typeof(CameraControl)) { Set = "sizeDelta=1280,720", Position = new Vector3(640, 360, 0) },
            new Root("DF2Canvas_Game/pnlHud/InventoryDragCursor", null, typeof(InventoryDragCursor)),
            new Root("DF2Canvas_Game/pnlHud/pnlAbilities/btnAbility1", null, typeof(Image), typeof(Button)),
            // The chat switch in the options, the thrown-weapon pool (a hidden template of each projectile the code names, by
            // the gun that throws it; lobbed at 6 m/s, as a landed grenade slides on) and the egg hunt's collectables.
            new Root("MenuOptions", null, typeof(MenuOptions)),
            new Root("BombPool/Frag_Grenade", null, typeof(Rigidbody), typeof(SphereCollider), typeof(WeaponBehaviour), typeof(Explosive)) { Set = "isTrigger=true;radius=5;weaponType=fragGrenade", Active = false },
            new Root("BombPool/RedDynamite", null, typeof(Rigidbody), typeof(SphereCollider), typeof(WeaponBehaviour), typeof(Explosive)) { Set = "isTrigger=true;radius=4;weaponType=redDynamite", Active = false },
            new Root("BombPool/PurpleDynamite", null, typeof(Rigidbody), typeof(SphereCollider), typeof(WeaponBehaviour), typeof(Explosive)) { Set = "isTrigger=true;radius=4;weaponType=purpleDynamite", Active = false },
            new Root("BombPool/BlueDynamite", null, typeof(Rigidbody), typeof(SphereCollider), typeof(WeaponBehaviour), typeof(Explosive)) { Set = "isTrigger=true;radius=4;weaponType=blueDynamite", Active = false },
            new Root("BombPool/ThreeBlueDynamite", null, typeof(Rigidbody), typeof(SphereCollider), typeof(WeaponBehaviour), typeof(Explosive)) { Set = "isTrigger=true;radius=4;weaponType=threeBlueDynamite", Active = false },
            new Root("BombPool/GreenDynamite", null, typeof(Rigidbody), typeof(SphereCollider), typeof(WeaponBehaviour), typeof(Explosive)) { Set = "isTrigger=true;radius=4;weaponType=greenDynamite", Active = false },
            new Root("BombPool/YellowDynamite", null, typeof(Rigidbody), typeof(SphereCollider), typeof(WeaponBehaviour), typeof(Explosive)) { Set = "isTrigger=true;radius=4;weaponType=yellowDynamite", Active = false },
            new Root("BombPool/Snowball", null, typeof(Rigidbody), typeof(SphereCollider), typeof(WeaponBehaviour)) { Set = "isTrigger=true;radius=0.3;weaponType=snowball", Active = false },
            new Root("BombPool/Egg", null, typeof(Rigidbody), typeof(SphereCollider), typeof(WeaponBehaviour)) { Set = "isTrigger=true;radius=0.3;weaponType=egg", Active = false },
            new Root("BombPool", null, typeof(BombPool)) { Set = "throwSpeed=6;throwables.0.gunID=61;throwables.0.prefab=Frag_Grenade;throwables.1.gunID=91;throwables.1.prefab=RedDynamite;"
                + "throwables.2.gunID=92;throwables.2.prefab=PurpleDynamite;throwables.3.gunID=93;throwables.3.prefab=BlueDynamite;throwables.4.gunID=94;throwables.4.prefab=ThreeBlueDynamite;"
                + "throwables.5.gunID=95;throwables.5.prefab=GreenDynamite;throwables.6.gunID=96;throwables.6.prefab=YellowDynamite;throwables.7.gunID=90;throwables.7.prefab=Snowball;"
                + "throwables.8.gunID=97;throwables.8.prefab=Egg" },
            // The egg hunt's spawn points (the collectable setting names their container), apart from the spawns and props.
            new Root("EggPositions/Egg1", null) { Position = new Vector3(-8, 0.5f, -20) },
            new Root("EggPositions/Egg2", null) { Position = new Vector3(8, 0.5f, -20) },
            new Root("EggPositions/Egg3", null) { Position = new Vector3(-8, 0.5f, 20) },
            new Root("EggPositions/Egg4", null) { Position = new Vector3(8, 0.5f, 20) },
            new Root("CollectableManager", null, typeof(CollectableManager)),
            // The campaign mini-games that the quest log shows, each panel inactive until shown: the safe's dials "0", "1" ...;
            // the multi-safe's rings beside the pizza, circle, slider and door; the dots game's dots (the last six children of
            // pnlDots are not dots) and the knife spots named after them.
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlSafe", null) { Active = false },
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlSafe/Safe", null, typeof(SafeController)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlSafe/Safe/0", null, typeof(Image), typeof(CanvasGroup)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlSafe/Safe/1", null, typeof(Image), typeof(CanvasGroup)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlMultiSafe", null) { Active = false },
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlMultiSafe/pnlRings", null, typeof(MultiSafeController)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlMultiSafe/pnlRings/ring0", null, typeof(SafePartHelper)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlMultiSafe/pnlRings/ring1", null, typeof(SafePartHelper)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlMultiSafe/Door", null, typeof(BGTween)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlHandGame", null) { Active = false },
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlHandGame/pnlDots/dot1", null, typeof(Button), typeof(DotsHelper)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlHandGame/pnlDots/dot2", null, typeof(Button), typeof(DotsHelper)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlHandGame/pnlDots/imgError", null, typeof(Button), typeof(DotsHelper)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlHandGame/pnlDots/img1", null),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlHandGame/pnlDots/img2", null),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlHandGame/pnlDots/img3", null),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlHandGame/pnlDots/img4", null),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlHandGame/pnlDots/img5", null),
            // Added after its children: the blank the stand-in makes for its knifeGO reference becomes the sixth non-dot.
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlHandGame/pnlDots", null, typeof(DotsController)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlHandGame/dotsPosForKnife/dot1", null),
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog/pnlHandGame/dotsPosForKnife/dot2", null),
            // Hazards and level props, apart from the spawns (each a trigger the player walks into, but the lift's platform):
            // a lava river that burns while the player stands in it, a deadly drop, a zone that sends him back to the start.
            new Root("LavaRiver", null, typeof(SphereCollider), typeof(LavaDeath)) { Set = "isTrigger=true;radius=3;lava=true;holeLava=false", Position = new Vector3(20, 0, -10), Placeholder = false },
            new Root("Abyss", null, typeof(SphereCollider), typeof(DeathCollider)) { Set = "isTrigger=true;radius=2", Position = new Vector3(20, 0, 0), Placeholder = false },
            new Root("OutOfMap", null, typeof(SphereCollider), typeof(RespawnCollider)) { Set = "isTrigger=true;radius=2", Position = new Vector3(20, 0, 10), Placeholder = false },
            // A lift platform shuttling 6 m up and down, with the controller that syncs the lifts.
            new Root("Lift", null, typeof(NetworkView), typeof(BoxCollider), typeof(Lift)) { Set = "size=4,0.5,4;GoalPosition=30,6,-10", Position = new Vector3(30, 0, -10), Placeholder = false },
            new Root("LiftsController", null, typeof(NetworkView), typeof(LiftsController)),
            // An elevator that carries the player who steps in 8 m up (its first tween) and, next time, down (its second); the platform
            // he stands on is its first child.
            new Root("Elevate/Platform", null, typeof(BoxCollider)) { Set = "size=4,0.2,4", Placeholder = false },
            new Root("Elevate", null, typeof(BGTween)) { Set = "vector3ValueStart=40,0,-10;vector3ValueEnd=40,8,-10;timeDuration=3", Position = new Vector3(40, 0, -10) },
            new Root("Elevate", null, typeof(BGTween), typeof(NetworkView), typeof(BoxCollider), typeof(Elevate)) { Set = "vector3ValueStart=40,8,-10;vector3ValueEnd=40,0,-10;timeDuration=3;isTrigger=true;size=4,3,4", Placeholder = false },
            // An elevator cabin whose collider is off while the player stands at its door.
            new Root("Elevator", null, typeof(BoxCollider)) { Set = "size=3,3,3", Position = new Vector3(40, 0, 10), Placeholder = false },
            new Root("Elevator/Door", null, typeof(SphereCollider), typeof(ElevatorOnOffTrigger)) { Set = "isTrigger=true;radius=1.5", Position = new Vector3(40, 0, 6), Placeholder = false },
            // A teleport pad (its first two children its particles) and the tunnel exit it sends the player to.
            new Root("Teleport", null, typeof(SphereCollider)) { Set = "isTrigger=true;radius=1.5", Position = new Vector3(-20, 0, -10) },
            new Root("Teleport/Glow1", null, typeof(ParticleSystem)),
            new Root("Teleport/Glow2", null, typeof(ParticleSystem)),
            new Root("Teleport/Exit", null) { Position = new Vector3(-40, 0, 0) },
            new Root("Teleport", null, typeof(Teleport)) { Set = "tunnel=Exit;HaveTunnel=true", Placeholder = false },
            // A ladder 6 m high, a door that opens as the player comes near, the debug console.
            new Root("Ladder", null, typeof(BoxCollider), typeof(Ladder)) { Set = "isTrigger=true;size=2,12,2", Position = new Vector3(-20, 0, 10), Placeholder = false },
            new Root("HouseDoor", null, typeof(SphereCollider), typeof(Doors)) { Set = "isTrigger=true;radius=1.5;anim=Leaf", Position = new Vector3(-30, 0, 0), Placeholder = false },
            new Root("DebugConsole", null, typeof(DebugConsoleNative)),
            // Crates that telekinesis moves (their first child the mesh), near each spawn, and their controller.
            new Root("Crate1/Mesh", null, typeof(MeshRenderer), typeof(ParticleSystem)),
            new Root("Crate1", "MovableObject", typeof(BoxCollider), typeof(Rigidbody), typeof(MovableObject)) { Position = new Vector3(-10, 0.5f, -30), Placeholder = false },
            new Root("Crate2/Mesh", null, typeof(MeshRenderer), typeof(ParticleSystem)),
            new Root("Crate2", "MovableObject", typeof(BoxCollider), typeof(Rigidbody), typeof(MovableObject)) { Position = new Vector3(10, 0.5f, 30), Placeholder = false },
            new Root("MovableObjects", null, typeof(NetworkView), typeof(MovableObjectsController)),
        };
    }
}

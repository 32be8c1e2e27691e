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
            // Where players and bots appear (GameManager.GetSpawnPositions finds every SpawnPosition), ahead of the origin where a
            // campaign level starts the player.
            new Root("SpawnPos/red/0", null, typeof(SpawnPosition)) { Set = "TeamColor=Red", Position = new Vector3(0, 0, 20) },
            new Root("SpawnPos/blue/0", null, typeof(SpawnPosition)) { Set = "TeamColor=Blue", Position = new Vector3(0, 0, 30) },
            // Single-player bots take their names from the scene's EnemyGenerator (HealthAndDamage.Initialize).
            new Root("EnemyGenerator", null, typeof(EnemyGenerator)),
            // GameManager finds its Shop on its own object (a picked-up gun goes through Shop.ActivatedGun), and the Shop finds the
            // AutorizationController that sends the new balance.
            // Tagged "manager" (HealthAndDamage and PlayerDatabase find it by tag); its camera and tracked attacker are set at
            // run time.
            new Root("GameManager", "manager", typeof(NetworkView), typeof(AutorizationController), typeof(Shop), typeof(GameManager)) { Set = "TPS_Camera=null;tmpTrackedPlayer=null" },
            new Root("Main Camera", "MainCamera", typeof(Camera), typeof(AudioListener), typeof(CameraAudio)),
            // The global notification label fades in and out with its two tweens; the coins panel's grid.
            new Root("DF2Canvas_Game/pnlGNotification/lblGNotificationText1", null, typeof(BGTween), typeof(BGTween)),
            new Root("DF2Canvas_Game/pnlCoins/ScrollPanelContainerPadding/ScrollPanelContainer/Child0", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler)) { Set = "isGrid=true" },
            // The HUD's weapon list and the quick-bar slots First ... Nine, each in the bar (hide-and-seek hides their parent).
            new Root("DF2Canvas_Game/pnlHud/pnlWeapons/spnlWeaponsContainer/spnlWeapons", null, typeof(ActiveGuns)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/First", null, typeof(InventoryItem)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Two", null, typeof(InventoryItem)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Three", null, typeof(InventoryItem)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Four", null, typeof(InventoryItem)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Five", null, typeof(InventoryItem)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Six", null, typeof(InventoryItem)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Seven", null, typeof(InventoryItem)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Eight", null, typeof(InventoryItem)),
            new Root("DF2Canvas_Game/pnlHud/pnlQuickBar/Nine", null, typeof(InventoryItem)),
            // Hide-and-seek hiding spots (GameManager finds "SniperPos" and picks among its children).
            new Root("SniperPos/Spot1", null),
            new Root("SniperPos/Spot2", null),
            new Root("SniperPos/Spot3", null),
            // The chat switch in the options, the thrown-weapon pool and the egg hunt's collectables.
            new Root("MenuOptions", null, typeof(MenuOptions)),
            new Root("BombPool", null, typeof(BombPool)),
            new Root("CollectableManager", null, typeof(CollectableManager)),
            // The HUD's quest log (it hides itself in Awake) and the campaign mini-games it shows, each panel inactive until
            // shown: the safe's dials "0", "1" ...; the multi-safe's rings beside the pizza, circle, slider and door; the dots
            // game's dots (the last six children of pnlDots are not dots) and the knife spots named after them.
            new Root("DF2Canvas_Game/pnlHud/pnlQuestLog", null, typeof(GuiQuestLogManager)),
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
        };
    }
}

// A map scene (1-3): the scripts src/ finds there.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly Root[] Map =
        {
            new Root("Main Camera", "MainCamera", typeof(Camera), typeof(AudioListener), typeof(CameraAudio)),
            new Root("DF2Canvas_Game/pnlHud/Radar", null, typeof(RadarUGUI)),
            new Root("GameManager", "manager", typeof(GameManager)) { Set = "TPS_Camera=null;tmpTrackedPlayer=null" },
            new Root("DF2Canvas_Game/pnlGNotification/lblGNotificationText1", null, typeof(BGTween), typeof(BGTween)),
            new Root("DF2Canvas_Game/pnlCoins/ScrollPanelContainerPadding/ScrollPanelContainer/Child0", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler)) { Set = "isGrid=true" },
            new Root("SpawnRed", null, typeof(SpawnPosition)) { Set = "TeamColor=Red" },
            new Root("SpawnBlue", null, typeof(SpawnPosition)) { Set = "TeamColor=Blue" },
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
            new Root("SniperPos/Spot1", null),
            new Root("SniperPos/Spot2", null),
            new Root("SniperPos/Spot3", null),
            new Root("Shop", null, typeof(AutorizationController), typeof(Shop)),
            new Root("MenuOptions", null, typeof(MenuOptions)),
            new Root("BombPool", null, typeof(BombPool)),
            new Root("CollectableManager", null, typeof(CollectableManager)),
            new Root("EnemyGenerator", null, typeof(EnemyGenerator)),
        };
    }
}

// Scene 0, the menu: the scripts src/ finds there.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly Root[] Menu =
        {
            new Root("SplashCanvas/SplashScreen", null, typeof(SplashScreen)),
            new Root("ServerCore", "ServerCore", typeof(NetworkView), typeof(ServerControl)),
            new Root("Main Camera", "MainCamera", typeof(Camera), typeof(AudioListener), typeof(CameraAudioMainMenu)),
            new Root("DF2Canvas/pnlShop/ScrollerGunsContainer/ScrollerGuns", null, typeof(SetGunsModule)),
            new Root("DF2Canvas/pnlRateUs/pnlRateContainer", null, typeof(BGTween), typeof(BGTween)),
            new Root("DF2Canvas/pnlMasterNotifications/pnlSideBarNotifications", null, typeof(BGTween), typeof(BGTween)),
            new Root("DF2Canvas/pnlMasterNotifications/pnlContent", null, typeof(BGTween), typeof(BGTween)),
            new Root("DF2Canvas/pnlMasterNotificationsPopup/pnlContent", null, typeof(BGTween), typeof(BGTween)),
            new Root("DF2Canvas/pnlCoins/ScrollContainerCoins/Child0/Child0", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler)) { Set = "isGrid=true" },
            new Root("InAPP", null, typeof(InAPP)),
            new Root("DfManager", null, typeof(AutorizationController), typeof(Shop), typeof(MenuOptions), typeof(DfManager)),
        };
    }
}

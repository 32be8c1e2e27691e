// Scene 0 of the lightsaber game, its menu: the scripts src/ finds there.
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly Root[] LightsaberMenu =
        {
            new Root("SplashCanvas/SplashScreen", null, typeof(SplashScreen)),
            new Root("ServerCore", "ServerCore", typeof(NetworkView), typeof(PlayerDatabase), typeof(ServerControl)),
            // The menu's 3D camera moves between the panels with the clips the menu names (blank, a second each).
            new Root("menuNavigationCamera", null, typeof(Animation))
            {
                Clips = "MainToWeapons2=1;Weapons2ToMain=1;MainToSettings=1;SettingsToMain=1;MainToProfile=1;ProfileToMain=1;MainToMapSelection=1;MapSelectionToMain=1",
            },
            new Root("WorldGUI/pnlWeaponSelection/pnlArmory/pnlWeapons/pnlweaponContainer", null, typeof(SetGunsModuleLightsaber)),
            // The supply chest's prize panel, hidden until a chest is opened.
            new Root("OverlayGUI/pnlAlwaysVisible/pnlSupplyPrize", null) { Active = false },
            new Root("MenuManager", null, typeof(AudioSource), typeof(CameraAudioMainMenu), typeof(AutorizationController), typeof(Shop), typeof(MenuManagerLightSaber)),
        };
    }
}

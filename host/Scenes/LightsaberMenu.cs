// Scene 6, the lightsaber-mode menu: the scripts src/ finds there.
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly Root[] LightsaberMenu =
        {
            new Root("WorldGUI/pnlWeaponSelection/pnlArmory/pnlWeapons/pnlweaponContainer", null, typeof(SetGunsModuleLightsaber)),
            new Root("MenuManager", null, typeof(AudioSource), typeof(CameraAudioMainMenu), typeof(AutorizationController), typeof(Shop), typeof(MenuManagerLightSaber)),
        };
    }
}

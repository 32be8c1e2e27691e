// Scene 0, the menu: the scripts src/ finds there.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneTable
    {
        /// <summary>
        /// Each entry gives a slash-separated hierarchy path, a second string that is either null
        /// or a name (ServerCore, MainCamera), and then the component types listed for that object.
        /// A type may appear twice, as BGTween does on the rate-us and notification panels. Set
        /// holds semicolon-separated name=value pairs. In each case the content value names the
        /// child entry listed right after it, and cameraAudio is a path that begins with a slash.
        /// pnlRateUs is listed after its own child pnlRateContainer and carries Active = false.
        /// </summary>
        static readonly Root[] Menu =
        {
            new Root("SplashCanvas/SplashScreen", null, typeof(SplashScreen)),
            new Root("ServerCore", "ServerCore", typeof(NetworkView), typeof(PlayerDatabase), typeof(ServerControl)),
            new Root("Main Camera", "MainCamera", typeof(Camera), typeof(AudioListener), typeof(CameraAudioMainMenu)),
            new Root("DF2Canvas/pnlShop/ScrollerGunsContainer/ScrollerGuns", null, typeof(SetGunsModule)),
            new Root("DF2Canvas/pnlRateUs/pnlRateContainer", null, typeof(BGTween), typeof(BGTween)),
            new Root("DF2Canvas/pnlRateUs", null) { Active = false },
            new Root("DF2Canvas/pnlMasterNotifications/pnlSideBarNotifications", null, typeof(BGTween), typeof(BGTween)),
            new Root("DF2Canvas/pnlMasterNotifications/pnlContent", null, typeof(BGTween), typeof(BGTween)),
            new Root("DF2Canvas/pnlMasterNotificationsPopup/pnlContent", null, typeof(BGTween), typeof(BGTween)),
            new Root("DF2Canvas/pnlCoins/ScrollContainerCoins/Child0/Child0", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler)) { Set = "isGrid=true" },
            new Root("DF2Canvas/pnlMultiplayer/TablesContainer/TablesSmallContainer", null, typeof(ScrollRect), typeof(ScrollRectSnap)) { Set = "content=TablesG" },
            new Root("DF2Canvas/pnlMultiplayer/TablesContainer/TablesSmallContainer/TablesG", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler), typeof(SimpleSlideshow)) { Set = "isGrid=true;elementsPerGroupModifier=1" },
            new Root("DF2Canvas/pnlSurvival/TablesContainer/TablesSmallContainer", null, typeof(ScrollRect), typeof(ScrollRectSnap)) { Set = "content=Tables" },
            new Root("DF2Canvas/pnlSurvival/TablesContainer/TablesSmallContainer/Tables", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler), typeof(SimpleSlideshow)) { Set = "isGrid=true;elementsPerGroupModifier=1" },
            new Root("DF2Canvas/pnlCarsGame/battlecall_cars", null, typeof(MarketItem)),
            new Root("DF2Canvas/pnlHunterGame/battlecall_hunter", null, typeof(MarketItem)),
            new Root("InAPP", null, typeof(InAPP)),
            new Root("DfManager", null, typeof(AutorizationController), typeof(Shop), typeof(MenuOptions), typeof(DfManager)),
            new Root("DF2Canvas/pnlMainMenu/pnlChest/btnLeftChest", null, typeof(ChestItem)),
            new Root("DF2Canvas/pnlMainMenu/pnlChest/btnRightChest", null, typeof(ChestItem)),
            new Root("DF2Canvas/pnlGameModes/TablesContainer/TablesSmallContainer", null, typeof(ScrollRect), typeof(ScrollRectSnap)) { Set = "content=TablesG" },
            new Root("DF2Canvas/pnlGameModes/TablesContainer/TablesSmallContainer/TablesG", null, typeof(GridLayoutGroup), typeof(SimpleSlideshow)),
            new Root("DF2Canvas/pnlTeam/spnlNeutralTeamContainer/spnlNeutralTeam", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler)) { Set = "isGrid=true;elementsPerGroupModifier=1" },
            new Root("DF2Canvas/pnlTeam/spnlRedTeamContainer/spnlRedTeam", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler)) { Set = "isGrid=true;elementsPerGroupModifier=1" },
            new Root("DF2Canvas/pnlTeam/spnlBlueTeamContainer/spnlBlueTeam", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler)) { Set = "isGrid=true;elementsPerGroupModifier=1" },
            new Root("DF2Canvas/pnlOurGames/GamesScroller", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler)) { Set = "isGrid=true;elementsPerGroupModifier=1" },
            // One promoted game of the "our games" panel (its button shows the preview with a store link to its bundle).
            new Root("DF2Canvas/pnlOurGames/GamesScroller/OurGame1", null, typeof(Button), typeof(BlockGameBinder)) { Set = "gameName=Kart Game;gameDescription=Race with friends;androidBundleStore=com.example.kart" },
            // The options' volume sliders, each setting the menu camera's audio.
            new Root("DF2Canvas/pnlOptions/sldMusic", null, typeof(Slider), typeof(ControlSoundMainManu)) { Set = "soundType=Background;cameraAudio=/Main Camera" },
            new Root("DF2Canvas/pnlOptions/sldSound", null, typeof(Slider), typeof(ControlSoundMainManu)) { Set = "soundType=Effects;cameraAudio=/Main Camera" },
            new Root("DF2Canvas/pnlOptions/sldVolume", null, typeof(Slider), typeof(ControlSoundMainManu)) { Set = "soundType=Global;cameraAudio=/Main Camera" },
            // The campaign's level screen: a button per campaign node, named btnLVL1, btnLVL2 ...
            new Root("DF2Canvas/pnlCampaign/ImageCampaign/pnlLevels/btnLVL1", null, typeof(BtnLevelCampaign)),
            new Root("DF2Canvas/pnlCampaign/ImageCampaign/pnlLevels/btnLVL2", null, typeof(BtnLevelCampaign)),
            new Root("DF2Canvas/pnlCampaign/ImageCampaign/pnlLevels/btnLVL3", null, typeof(BtnLevelCampaign)),
            new Root("DF2Canvas/pnlCampaign/ImageCampaign/pnlLevels", null, typeof(LevelCampaignControlGUI)),
            // The campaign map's marker paths, one from each level to the next (DfManager animates the marker along them).
            new Root("DF2Canvas/pnlCampaign/ImageCampaign/NavigationPath/path1", null, typeof(Slate.BezierPath)),
            new Root("DF2Canvas/pnlCampaign/ImageCampaign/NavigationPath/path2", null, typeof(Slate.BezierPath)),
        };
    }
}

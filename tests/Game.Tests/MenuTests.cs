// The menu (scene 0), jobs 1-7: boot, profile and sign-in, skin or character, weapons, vision and maps, in-app
// purchases, rewarded videos and interstitial ads; each driven as at the host.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// This class does not inherit MenuTest's setup, so it neither sets RemoveAds nor copies the
    /// data container itself.
    /// </summary>
    public class MenuTests : GameTest
    {
        const string Profile = "DF2Canvas/pnlProfile/";
        const string Guns = "DF2Canvas/pnlShop/ScrollerGunsContainer/ScrollerGuns/";
        const string Vision = "DF2Canvas/pnlShop/scrlPnlFunctionalityContainer/scrlPnlFunctionality/";
        /// <summary>
        /// Quoted because the path holds a space, so Run takes it as one argument. The "Desert
        /// Eagle" paths below are quoted for the same reason.
        /// </summary>
        const string CoinOffer = "\"DF2Canvas/pnlCoins/ScrollContainerCoins/ScrollContainerCoins/Scroll Panel/battleoverplanets_item1\"";

        /// <summary>
        /// activeInHierarchy is false when the object or any of its parents is hidden.
        /// </summary>
        static bool Active(string path) { return GameObject.Find(path).activeInHierarchy; }
        static int Crystals { get { return PlayerPrefs.GetInt("crystals"); } }

        [Fact]
        public void BootLoadsDataWiresPanelsAndSavedGunsAndMaps()
        {
            // Gun 10 and map 2 are saved as unlocked through the loaded asset. The container is
            // then destroyed and cleared, so the boot must load it again and read both back from
            // the prefs.
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer");
            GunDefinition.SetMyGunsFirstTime();
            GunDefinition.FindMyByID(10).Unlocked = true;
            Helpers.DataCont.SaveGunDataToPlayerPrefs();
            Helpers.DataCont.allMapsForGame.mapsForGame[2].Unlocked = true;
            Helpers.DataCont.SaveMapDataToPlayerPrefs("Subway");
            UnityEngine.Object.DestroyImmediate(Helpers.DataCont);
            Helpers.DataCont = null;

            LoadScene(0);

            SplashScreen splash = SplashScreen._splashInstance;
            Assert.NotNull(Helpers.DataCont);
            Assert.True(Active("DF2Canvas/pnlMainMenu"));
            Assert.False(Active("DF2Canvas/pnlShop"));
            // Once the boot is done, the splash's parent is hidden.
            Assert.False(splash.transform.parent.gameObject.activeSelf);
            Assert.True(GunDefinition.FindMyByID(10).Unlocked);
            // There is one Gun component per owned gun, counting hidden ones.
            Assert.Equal(GunDefinition.allMyGuns.Count, Engine.Components(typeof(Gun), true).Count);
            Assert.True(Helpers.DataCont.allMapsForGame.mapsForGame[2].Unlocked);

            // A second load keeps the same splash and only one menu manager, so these objects are
            // not duplicated.
            LoadScene(0);
            Assert.Same(splash, SplashScreen._splashInstance);
            Assert.Single(Engine.Components(typeof(SplashScreen), true));
            Assert.Single(Engine.Components(typeof(DfManager), true));

            Helpers.DataCont.hasInApp = false;                           // a build without in-app purchases
            LoadScene(0);
            Assert.False(Active("DF2Canvas/pnlMainMenu/btnShop"));
            Assert.True(Active("DF2Canvas/pnlMainMenu/btnMultiplayer"));
            // Transform.Find reaches the back button even if pnlCoins is hidden.
            Assert.True(GameObject.Find("DF2Canvas").transform.Find("pnlCoins/btnBackAvatar").gameObject.activeSelf);
        }

        [Fact]
        public void PlayerNameThenSignInKeepsTheAccount()
        {
            LoadScene(0);
            Run("call DfManager.AvatarFromMain");
            // An empty name field saves no name.
            Run("call DfManager.SetPlayerName");
            Assert.False(PlayerPrefs.HasKey("playerName"));

            Run("type " + Profile + "txtbPlayerName Ana");
            Run("call DfManager.SetPlayerName");
            Assert.Equal("Ana", PlayerPrefs.GetString("playerName"));
            Assert.True(Active("DF2Canvas/pnlMainMenu"));

            Run("call DfManager.AvatarFromMain");
            // A new account shows zero kills.
            Assert.Equal("0", GameObject.Find(Profile + "pnlRankingMultiplayer/lblKillsPlayersValue").GetComponent<TMPro.TextMeshProUGUI>().text);
            Run("click " + Profile + "Checkbox");
            Run("call DfManager.CheckLogin"); // the checkbox's binding
            Run("type " + Profile + "txtbEmail ana@mail.example");
            Run("type " + Profile + "txtPassword secret1");
            Run("call DfManager.LoginNow");
            Run("wait 0.5");
            Assert.Equal(1, PlayerPrefs.GetInt("LoggedIn"));
            Assert.True(PlayerPrefs.GetInt("PlayerID") > 0);
            Assert.Equal("ana@mail.example", PlayerPrefs.GetString("PlayerEmail"));
            Assert.Equal(Find<AutorizationController>().EncryptPassword("secret1"), PlayerPrefs.GetString("PlayerPassword")); // kept as its hash

            Restart();
            LoadScene(0);                                            // the profile is filled with what is kept
            Run("wait 0.5");
            // The player ID is deleted, so the next sign-in has to get it from the server again
            // using the kept email and password hash.
            PlayerPrefs.DeleteKey("PlayerID");
            Run("call DfManager.AvatarFromMain");                    // and signing in from it again keeps the account
            Run("call DfManager.LoginNow");
            Run("wait 0.5");
            Assert.True(PlayerPrefs.GetInt("PlayerID") > 0);
        }

        [Fact]
        public void ModeChosenWithoutANameAsksForItThenGoesOn()
        {
            LoadScene(0);
            // Without a name, choosing a mode opens the profile. LoginNow there saves the name and
            // continues to the modes panel.
            Run("call DfManager.GameModesFromMain");
            Assert.True(Active("DF2Canvas/pnlProfile"));
            Run("type " + Profile + "txtbPlayerName Ana");
            Run("call DfManager.LoginNow");
            Assert.Equal("Ana", PlayerPrefs.GetString("playerName"));
            Assert.True(Active("DF2Canvas/pnlGameModes"));
        }

        [Fact]
        public void SignInIsRefusedForABadEmailOrAnotherPassword()
        {
            LoadScene(0);
            Run("call DfManager.AvatarFromMain");
            Run("type " + Profile + "txtbPlayerName Ana");
            Run("click " + Profile + "Checkbox");
            Run("call DfManager.CheckLogin");
            // An email without "@" is refused before anything is saved.
            Run("type " + Profile + "txtbEmail ana-at-mail");
            Run("type " + Profile + "txtPassword secret1");
            Run("call DfManager.LoginNow");
            Assert.Equal(0, PlayerPrefs.GetInt("LoggedIn"));
            Assert.False(PlayerPrefs.HasKey("PlayerEmail"));

            // With a valid address the same sign-in goes ahead. A later attempt with another
            // password is refused, and after it neither the ID nor the password is kept.
            Run("type " + Profile + "txtbEmail ana@mail.example");
            Run("call DfManager.LoginNow");
            Run("wait 0.5");
            Run("call DfManager.AvatarFromMain");
            Run("type " + Profile + "txtPassword other");
            Run("call DfManager.LoginNow");
            Run("wait 0.5");
            Assert.Equal(0, PlayerPrefs.GetInt("LoggedIn"));
            Assert.False(PlayerPrefs.HasKey("PlayerID"));
            Assert.False(PlayerPrefs.HasKey("PlayerPassword"));
        }

        [Fact]
        public void SkinOrCharacterChoiceIsSavedAsAvatarSkin()
        {
            LoadScene(0);
            Run("call DfManager.AvatarFromMain");
            // Down from the first of three skin materials wraps to the last one, index 2, and Up
            // wraps back to 0.
            Run("call DfManager.SkinSelectedIndexDown");
            Assert.Equal(2, PlayerPrefs.GetInt("AvatarSkin")); // from the first skin material to the last of three
            DfManager menu = Find<DfManager>();
            // StartsWith, because the preview's material name can carry a suffix added to the skin
            // material's name.
            Assert.StartsWith(menu.skinMaterial[2].name, menu.avatarMeshes.Single().sharedMaterial.name); // the preview wears it
            Run("call DfManager.SkinSelectedIndexUp");
            Assert.Equal(0, PlayerPrefs.GetInt("AvatarSkin"));

            // With more characters, AvatarSkin holds a character's ID instead of an index. Seven
            // Ups from index 0 reach index 7, and eight Downs then reach -1, which wraps to the
            // last character. Finally clears the static flag for other tests.
            Constants.MORE_CHARACTERS = true;
            try
            {
                LoadScene(0);
                Characters characters = (Characters)Resources.Load("charactersData");
                Run("call DfManager.AvatarFromMain");
                for (int i = 0; i < 7; i++) Run("call DfManager.SkinSelectedIndexUp");
                Assert.Equal(characters.allCharactersAvailable[7].ID, PlayerPrefs.GetInt("AvatarSkin"));
                for (int i = 0; i < 8; i++) Run("call DfManager.SkinSelectedIndexDown");
                Assert.Equal(characters.allCharactersAvailable.Last().ID, PlayerPrefs.GetInt("AvatarSkin"));
            }
            finally { Constants.MORE_CHARACTERS = false; }
        }

        [Fact]
        public void WeaponIsBoughtUpgradedAndBoostedWithCoins()
        {
            LoadScene(0);
            Run("call DfManager.ShopFromMain");
            GunClass gun = GunDefinition.FindMyByID(10);

            // Unlocking gun 10 takes 18 of the starting 50 coins.
            Run("click \"" + Guns + "Desert Eagle/btnBuy\"");
            Assert.True(gun.Unlocked);
            Assert.Equal(50 - 18, Crystals);
            GunClass shotgun = GunDefinition.FindMyByID(100);              // a shotgun's base level fires twice a second
            Assert.Equal((0.5f, 32), (shotgun.Pause, shotgun.Damage));

            // With txpSteps[1] experience the buy button upgrades to level 1 instead.
            gun.Experience = Helpers.DataCont.txpSteps[1]; // earned in a match, which saves it, then back to the menu
            Helpers.DataCont.SaveGunDataToPlayerPrefs();
            LoadScene(0);
            Run("call DfManager.ShopFromMain");
            gun = GunDefinition.FindMyByID(10);
            Run("click \"" + Guns + "Desert Eagle/btnBuy\"");
            Assert.Equal(1, gun.GunLevel);
            // The asserts fix this level's cost at 9, since 32 − 9 leaves the 23 the boost is paid
            // from.
            Assert.Equal(32 - gun.gunLevels[1].cost, Crystals);

            // The boost is called on the gun's object in the list. Its end is the saved server
            // time plus GUN_BOOST_DURATION hours, compared as strings in the current culture.
            Run("call Gun.clickBoostYes@\"" + Guns + "Desert Eagle\"");
            Run("wait 0.5");
            Assert.True(gun.BoostActive);
            Assert.Equal(23 - gun.BoostCost, Crystals);
            DateTime now = Helpers.GetTimeFromString(PlayerPrefs.GetString("timeAndDateNow"));
            Assert.Equal(now.AddHours(Constants.GUN_BOOST_DURATION).ToString(), gun.boostEndTime);

            // A reload reads back the unlock, the level and that level's damage.
            LoadScene(0);
            Assert.True(GunDefinition.FindMyByID(10).Unlocked);
            Assert.Equal(1, GunDefinition.FindMyByID(10).GunLevel);
            Assert.Equal(gun.gunLevels[1].damage, GunDefinition.FindMyByID(10).Damage); // the level's stats read back
        }

        [Fact]
        public void WeaponBuyAndBoostAreRefusedWithoutEnoughCoins()
        {
            // With 15 coins, neither the AK47 (ID 8) nor the Fist's (ID 0) boost can be paid for,
            // so both stay off and the balance stays the same.
            PlayerPrefs.SetInt("crystals", 15);
            LoadScene(0);
            Run("call DfManager.ShopFromMain");
            Run("click \"" + Guns + "AK47/btnBuy\"");
            Assert.False(GunDefinition.FindMyByID(8).Unlocked);

            GameObject.Find(Guns + "Fist").GetComponent<Gun>().clickBoostYes();
            Run("wait 0.5");
            Assert.False(GunDefinition.FindMyByID(0).BoostActive);
            Assert.Equal(15, Crystals);
        }

        [Fact]
        public void VisionIsBoughtOnceAffordable()
        {
            LoadScene(0);
            Run("call DfManager.ShopFromMain");
            // Thermal vision costs 35, leaving 15, which is too little for night vision.
            Run("click " + Vision + "btnThermalUGUI");
            Run("click " + Vision + "btnNightVisionUGUI");
            Assert.Equal(1, PlayerPrefs.GetInt("ThermalVision"));
            Assert.Equal(0, PlayerPrefs.GetInt("NightVision"));
            Assert.Equal(50 - 35, Crystals);
        }

        [Fact]
        public void MapChosenInTheCarouselIsUnlockedWithCoinsAndStaysUnlocked()
        {
            PlayerPrefs.SetString("playerName", "Ana");
            // 40 coins, and a name so survival opens without the prompt.
            PlayerPrefs.SetInt("crystals", 40);
            LoadScene(0);
            Run("call DfManager.SurvivalFromMainMenu");
            // Of three presses, only the last two slide, landing on map index 2. Each wait lets a
            // slide finish.
            for (int i = 0; i < 3; i++) // the first press only enables sliding
            {
                Run("call DfManager.SlideMapSinglePlayerRight");
                Run("wait 0.7");
            }
            // Unlocking the map costs 30 (40 − 30 = 10). Buying an unlocked map again charges
            // nothing.
            Run("call DfManager.BuyMap");
            Assert.True(Helpers.DataCont.allMapsForGame.mapsForGame[2].Unlocked);
            Assert.Equal(10, Crystals);
            Run("call DfManager.BuyMap");
            Assert.Equal(10, Crystals);

            LoadScene(0);
            Assert.True(Helpers.DataCont.allMapsForGame.mapsForGame[2].Unlocked);
        }

        [Fact]
        public void UnpaidPurchasesGiveNothing()
        {
            LoadScene(0);
            Run("call DfManager.CoinsFromMain");
            // Purchases do not succeed by default, so neither the coin offer nor the cars mode
            // gives anything.
            Run("click " + CoinOffer);
            Run("call DfManager.MainFromCoins");
            Run("click DF2Canvas/pnlMainMenu/btnCarsGame");
            Run("click DF2Canvas/pnlCarsGame/battlecall_cars");
            Assert.Equal(50, Crystals);
            Assert.Equal(0, PlayerPrefs.GetInt("battlecall_cars"));
        }

        [Fact]
        public void PaidPurchasesGiveCoinsUnlockModesAndRemoveAds()
        {
            LoadScene(0);
            // Purchases are made to succeed for this block, and finally resets the static flag.
            Prime31.IAP.TestPurchasesSucceed = true;
            try
            {
                Run("call DfManager.CoinsFromMain");
                Run("click " + CoinOffer);
                Run("call DfManager.MainFromCoins");
                Run("click DF2Canvas/pnlMainMenu/btnCarsGame");
                Run("click DF2Canvas/pnlCarsGame/battlecall_cars");
                Run("click DF2Canvas/pnlMainMenu/btnHunterGame");
                Run("click DF2Canvas/pnlHunterGame/battlecall_hunter");
                Run("call DfManager.OptionsFromMain");
                Run("click DF2Canvas/pnlOptions/battleoverplanets_removeads");
            }
            finally { Prime31.IAP.TestPurchasesSucceed = false; }
            // The coin offer gives 50, and each mode and the ad removal set their own pref to 1.
            Assert.Equal(50 + 50, Crystals);
            Assert.Equal(1, PlayerPrefs.GetInt("battlecall_cars"));
            Assert.Equal(1, PlayerPrefs.GetInt("battlecall_hunter"));
            Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));

            LoadScene(0);
            // After a reload, with ads removed, the ads control is hidden.
            Assert.False(Active("DF2Canvas/pnlOptions/btnAdsControl"));
        }

        [Fact]
        public void RewardedVideoDoublesTheCoinsOfTheLastMatch()
        {
            // The last match collected 7 coins. The video adds 7 more, clears the key and hides
            // the offer panel.
            PlayerPrefs.SetInt("CollectedCoins", 7);
            LoadScene(0);
            Run("call VideoReward.CallVideoReward");
            Run("wait 0.5");
            Assert.Equal(50 + 7, Crystals);
            Assert.False(PlayerPrefs.HasKey("CollectedCoins"));
            Assert.False(Active("DF2Canvas/pnlMainMenu/pnlDoublePrice"));
        }

        [Fact]
        public void RewardedVideoDoublesTheXpOfTheLastMatchsBestGun()
        {
            // The loaded asset is used directly and switched to experience rewards. "10;40" ends
            // with gun 10 at 40 experience, after which the key is removed.
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer");
            Helpers.DataCont.videoRewardType = videoReward.Exp;
            PlayerPrefs.SetString("GunWithMostKills", "10;40");
            LoadScene(0);
            Run("call VideoReward.CallVideoReward");
            Run("wait 0.5");
            Assert.Equal(40, GunDefinition.FindMyByID(10).Experience);
            Assert.False(PlayerPrefs.HasKey("GunWithMostKills"));
        }

        [Fact]
        public void InterstitialAdsFollowTheClickCountUntilAdsAreRemoved()
        {
            int ads = 0;
            // Counts ad-closed lines in the log. Finally unhooks the handler.
            Application.LogCallback count = (message, stack, type) => { if (message == "Heyzap: video ad shown and closed") ads++; };
            Application.logMessageReceived += count;
            try
            {
                LoadScene(0);
                Run("wait 1"); // the start's promo popup counts a click too
                // adsTriggerCount clicks, with the popup's click counted, show exactly one ad.
                int every = Find<DfManager>().adsTriggerCount;
                for (int i = 0; i < every; i++) Run("call DfManager.OptionsFromMain");
                Assert.Equal(1, ads);

                // With RemoveAds set, the same clicks show no further ad.
                PlayerPrefs.SetInt("RemoveAds", 1);
                LoadScene(0);
                for (int i = 0; i < every; i++) Run("call DfManager.OptionsFromMain");
                Assert.Equal(1, ads);
            }
            finally { Application.logMessageReceived -= count; }
        }
    }
}

// The lightsaber game's menu (scene 0 of its own program): guns bought, boosted, upgraded and skinned with
// crystals, maps unlocked, the battle started, the supply chest opened, and the player signed in; and the sword's hit
// on another player in the battle.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts the lightsaber menu from PlayerPrefs as the test has left them. Where a
    /// test sets no crystals, the assertions take 50 as the starting balance.
    /// </summary>
    public class LightsaberMenuTests : GameTest
    {
        /// <summary>
        /// These paths end in '/', so a child's name is appended directly; the gun list itself is
        /// found with the slash trimmed.
        /// </summary>
        const string Guns = "WorldGUI/pnlWeaponSelection/pnlArmory/pnlWeapons/pnlweaponContainer/";
        const string Options = "WorldGUI/pnlSelectedWeapon/pnlWeaponStats/pnlAllProperties/pnlBottomBarOptions/";
        const string Account = "OverlayGUI/pnlAccountSettings/pnlMainBar/";

        /// <summary>The lightsaber game started as its own program: its menu is scene 0.</summary>
        static void StartLightsaberMenu()
        {
            // The table is installed before scene 0 loads, so that load gives this game's menu.
            Host.SceneTable.Install(true);
            LoadScene(0);
            Engine.Run(1);
        }

        /// <summary>
        /// One step after each click lets the click take effect before the next line runs.
        /// </summary>
        static void Click(string path) { Host.Commands.Click(path); Engine.Step(); }

        /// <summary>A navigation button pressed and its camera move waited for.</summary>
        static void Go(string button) { Click(button); Engine.Run(2); }

        static void OpenArmory() => Go("OverlayGUI/pnlNavigationBar/pnlGlobalNavigation/btnArmory");

        static void Back() => Go("OverlayGUI/pnlNavigationBar/pnlBackBar/btnBack");

        static GunClass SavedGun(string name)
        {
            // Gun data is loaded again from storage first, so the result shows what was saved
            // rather than the live objects. First throws when no gun has that name.
            Helpers.DataCont.LoadGunData();
            return GunDefinition.allMyGuns.First(g => g.Name == name);
        }

        [Fact]
        public void BuyingAndBoostingAGunSpendsCrystalsAndSavesIt()
        {
            StartLightsaberMenu();
            Transform list = GameObject.Find(Guns.TrimEnd('/')).transform;
            int entries = list.childCount;
            OpenArmory();
            // Opening the armory must not add entries to the list already built.
            Assert.Equal(entries, list.childCount);
            Go(Guns + "Luger Pistol");
            Click(Options + "btnLevelUp");
            // Levelling up the Luger Pistol costs 18 of the starting 50 crystals.
            Assert.Equal(50 - 18, PlayerPrefs.GetInt("crystals"));

            Click(Options + "btnBoost48");
            // The boost costs 20 more, leaving 50 − 18 − 20 = 12.
            Assert.Equal(50 - 18 - 20, PlayerPrefs.GetInt("crystals"));
            GunClass saved = SavedGun("Luger Pistol");
            Assert.True(saved.Unlocked);
            Assert.True(saved.BoostActive);
            double hours = (DateTime.Parse(saved.boostEndTime) - DateTime.Now).TotalHours;
            // The boost's end time must lie within 0.1 h (6 minutes) of GUN_BOOST_DURATION hours
            // from now.
            Assert.InRange(hours, Constants.GUN_BOOST_DURATION - 0.1, Constants.GUN_BOOST_DURATION + 0.1);
        }

        [Fact]
        public void WithoutEnoughCrystalsNothingIsBoughtOrBoosted()
        {
            PlayerPrefs.SetInt("crystals", 10);
            StartLightsaberMenu();
            OpenArmory();
            Go(Guns + "Luger Pistol");
            Click(Options + "btnLevelUp");
            Back();
            Go(Guns + "Glock");
            Click(Options + "btnBoost48");
            // 10 crystals are fewer than the 18 and 20 these actions cost, so the balance and both
            // guns stay unchanged.
            Assert.Equal(10, PlayerPrefs.GetInt("crystals"));
            Assert.False(SavedGun("Luger Pistol").Unlocked);
            Assert.False(SavedGun("Glock").BoostActive);
        }

        [Fact]
        public void UpgradeNeedsExperienceAndUnlocksTheSkin()
        {
            PlayerPrefs.SetInt("crystals", 300);
            StartLightsaberMenu();
            OpenArmory();
            GunClass saber = GameObject.Find(Guns + "Sith lightsaber").GetComponent<GunLightsaber>().myGunClass;
            Go(Guns + "Sith lightsaber");
            Click(Options + "btnLevelUp");
            // Without the experience for the next level, the level-up changes nothing: the gun
            // stays at level 0 and all 300 crystals are kept.
            Assert.Equal(0, saber.GunLevel);
            Assert.Equal(300, PlayerPrefs.GetInt("crystals"));

            for (int level = 1; level <= 2; level++)
            {
                // txpSteps[level] is used as the experience needed for that level. The panel is
                // left and reopened so it reads the new value before the press.
                saber.Experience = Helpers.DataCont.txpSteps[level];
                Back();
                Go(Guns + "Sith lightsaber");
                Click(Options + "btnLevelUp");
            }
            // Both upgrades are paid from the 300 crystals, at the costs in gunLevels[1] and
            // gunLevels[2].
            int afterUpgrades = 300 - saber.gunLevels[1].cost - saber.gunLevels[2].cost;
            Assert.Equal(2, saber.GunLevel);
            Assert.Equal(afterUpgrades, PlayerPrefs.GetInt("crystals"));

            Transform skins = GameObject.Find("WorldGUI/pnlSelectedWeapon/pnlWeaponStats/pnlAllProperties/pnlWeaponSkins/pnlSkins/weaponSkinsContainer").transform;
            // The first active clone in the container is taken as the first skin, which the
            // assertions read as skins[0].
            skins.Cast<Transform>().First(t => t.gameObject.activeSelf && t.name.EndsWith("(Clone)")).GetComponent<Button>().onClick.Invoke();
            Click("WorldGUI/pnlSelectedWeapon/pnlWeaponStats/pnlAllProperties/pnlConfirmSkinUnlock/pnlConfirm/pnlContent/btnYes");
            Assert.Equal(afterUpgrades - saber.skins[0].price, PlayerPrefs.GetInt("crystals"));
            Assert.True(saber.skins[0].unlocked);
            Assert.Equal(saber.skins[0].id, saber.idSkin);
            Assert.Equal(2, SavedGun("Sith lightsaber").GunLevel);
        }

        [Fact]
        public void NamedPlayerUnlocksAMapThatIsSavedAndStartsTheBattleOnItsSceneAndStaysUnlockedAfterARestart()
        {
            StartLightsaberMenu();
            Go("OverlayGUI/pnlNavigationBar/pnlGlobalNavigation/btnProfile");
            Host.Commands.Type("WorldGUI/pnlProfile/pnlAllProperties/tbxCharacterName", "Ana");
            // Typing the name stores it in PlayerPrefs at once.
            Assert.Equal("Ana", PlayerPrefs.GetString("playerName"));
            Back();
            Go("OverlayGUI/pnlNavigationBar/pnlGlobalNavigation/btnBattle");      // the maps (a player without a name gets the profile)
            const string subwayButton = "WorldGUI/pnlMapSelection/pnlNewMapSelection/Panel/pnlMapScroller/Container/Child0(Clone)#3";
            // The button with the #3 suffix and MapsForGame[2] are both Subway, as the saved map
            // data below confirms with MapID 2.
            Map subway = Helpers.DataCont.allMapsForGame.MapsForGame[2];
            Click(subwayButton + "/pnlLocked/btnUnlock");
            Click("WorldGUI/pnlMapSelection/pnlConfirmMapUnlock/pnlConfirm/pnlContent/btnYes");
            Assert.True(subway.Unlocked);
            Assert.Equal(50 - subway.Price, PlayerPrefs.GetInt("crystals"));
            // This is a substring check on the saved JSON, so it needs these three fields first
            // and in this order.
            Assert.Contains("{\"MapName\":\"Subway\",\"MapID\":2,\"Unlocked\":true", PlayerPrefs.GetString("MapData"));

            Click(subwayButton);
            Click("OverlayGUI/pnlNavigationBar/pnlBackAndBattle/btnBattle");
            Engine.Run(3);
            // After 3 s the battle runs on scene 3, with this player hosting as the server.
            Assert.Equal(3, Application.loadedLevel);
            Assert.True(Network.isServer);

            Restart();
            StartLightsaberMenu();
            // After the restart, the unlock is read back from what was saved.
            Assert.True(Helpers.DataCont.allMapsForGame.MapsForGame[2].Unlocked);
            Transform maps = GameObject.Find("WorldGUI/pnlMapSelection/pnlNewMapSelection/Panel/pnlMapScroller/Container").transform;
            // Child 3 is Subway's button, because the template comes before it.
            Assert.False(maps.GetChild(3).Find("pnlLocked").gameObject.activeSelf); // Subway's button (after the template) shows no lock
        }

        [Fact]
        public void ReadySupplyChestGivesThreePrizesAndStartsTheNextDelivery()
        {
            DateTime start = DateTime.Now.AddHours(-5);
            // The delivery started 5 h ago and ended SUPPLY_PRIZE_WAIT_DURATION minutes after its
            // start, so it is over as long as that wait is under 300 minutes. The times are
            // written with ToString and read back with Helpers.GetTimeFromString.
            Helpers.SerializeBinaryDataToPrefs(new SupplyDelivery(start.ToString(), start.AddMinutes(Constants.SUPPLY_PRIZE_WAIT_DURATION).ToString()), "SupplyDelivery");
            StartLightsaberMenu();
            GameObject chest = GameObject.Find("OverlayGUI/pnlAlwaysVisible/btnOpenSupply");
            GameObject prizes = GameObject.Find("OverlayGUI/pnlAlwaysVisible").transform.Find("pnlSupplyPrize").gameObject;
            Assert.True(chest.activeSelf);
            Assert.False(prizes.activeSelf); // shown only with a chest opened

            Click("OverlayGUI/pnlAlwaysVisible/btnOpenSupply");
            Assert.True(prizes.activeSelf);
            // Opening the chest adds between 5 and 14 crystals to the 50.
            Assert.InRange(PlayerPrefs.GetInt("crystals"), 50 + 5, 50 + 14);
            // Three clicks step through the three prizes; the next delivery then starts now,
            // within 2 minutes either way.
            for (int i = 0; i < 3; i++) Click("OverlayGUI/pnlAlwaysVisible/pnlSupplyPrize/btnNextPrize");
            Engine.Run(1);
            SupplyDelivery next = Helpers.DeserializeBinaryDataFromString<SupplyDelivery>(PlayerPrefs.GetString("SupplyDelivery"));
            Assert.InRange((Helpers.GetTimeFromString(next.startTime) - DateTime.Now).TotalMinutes, -2, 2);
            Assert.False(chest.activeSelf);
            Assert.False(prizes.activeSelf);
        }

        [Fact]
        public void SignInAndPasswordChangeHoldAtTheServer()
        {
            var server = GameServer.Server.StartOnFreePort();
            // This class has no Dispose, so the server it starts is stopped in finally, even when
            // an assertion fails.
            WWW.ServerBase = "http://127.0.0.1:" + server.Port;
            try
            {
                StartLightsaberMenu();
                Go("OverlayGUI/pnlNavigationBar/pnlGlobalNavigation/btnProfile");
                Click("WorldGUI/pnlProfile/pnlAllProperties/btnAccountSettings");
                Host.Commands.Type(Account + "pnlLogin/tbxEmail", "ana@mail.example");
                Host.Commands.Type(Account + "pnlLogin/tbxPassword", "secret1");
                Click(Account + "pnlLogin/btnSubmit");
                Engine.Run(1);
                // A stored PlayerID marks the player as signed in.
                Assert.True(PlayerPrefs.HasKey("PlayerID"));

                Click(Account + "pnlLoginDetails/btnChangePassword");
                Host.Commands.Type(Account + "pnlChangePassword/tbxOldPassword", "secret1");
                Host.Commands.Type(Account + "pnlChangePassword/tbxNewPassword", "secret2");
                Host.Commands.Type(Account + "pnlChangePassword/tbxRepeatPassword", "secret2");
                Click(Account + "pnlChangePassword/btnSubmit");
                Engine.Run(1);
                Click("OverlayGUI/pnlAccountSettings/pnlBackBar/btnBack");

                Click(Account + "pnlLoginDetails/btnSubmit");
                // Signing out removes PlayerID.
                Assert.False(PlayerPrefs.HasKey("PlayerID"));
                Host.Commands.Type(Account + "pnlLogin/tbxPassword", "secret1");
                Click(Account + "pnlLogin/btnSubmit");
                Engine.Run(1);
                // The old password no longer signs in, so no PlayerEmail is stored.
                Assert.False(PlayerPrefs.HasKey("PlayerEmail"));

                Click("OverlayGUI/pnlAccountSettings/pnlBackBar/btnBack");      // reopened, the panel asks to sign in again
                Click("WorldGUI/pnlProfile/pnlAllProperties/btnAccountSettings");
                Host.Commands.Type(Account + "pnlLogin/tbxPassword", "secret2");
                Click(Account + "pnlLogin/btnSubmit");
                Engine.Run(1);
                // The new password signs in, so the change held at the server.
                Assert.True(PlayerPrefs.HasKey("PlayerID"));
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void SwordHurtsAnotherPlayerOnlyWhileSwinging()
        {
            // The battle on the first map: a hosted match, where another player is a bot that joins 10-20 s in.
            StartLightsaberMenu();
            PlayerPrefs.SetString("playerName", "Ana");
            GameObject.Find("WorldGUI/pnlMapSelection/pnlNewMapSelection/Panel/pnlMapScroller/Container").transform.GetChild(1).GetComponent<Button>().onClick.Invoke();
            Click("OverlayGUI/pnlNavigationBar/pnlBackAndBattle/btnBattle");
            // This steps for up to 25 s of game time until an AI CharConnector appears; if none
            // appears, First below throws.
            for (float end = Time.time + 25; Time.time < end && !UnityEngine.Object.FindObjectsOfType<CharConnector>().Any(c => c.isAI);) Engine.Step();
            GameManager game = Find<GameManager>();
            CharConnector victim = UnityEngine.Object.FindObjectsOfType<CharConnector>().First(c => c.isAI);
            ((MonoBehaviour)victim.AnimCtrl).enabled = false; // it stands still
            HealthAndDamage health = victim.hDamage;
            int before = health.Health;

            GameObject blade = new GameObject("Blade", typeof(BoxCollider), typeof(Rigidbody));
            // A trigger collider with a Rigidbody lets the physics report the blade touching the
            // victim.
            blade.GetComponent<BoxCollider>().isTrigger = true;
            SwordCollider sword = blade.AddComponent<SwordCollider>();
            GunClass saber = GunDefinition.allMyGuns.First(g => g.Name == "Sith lightsaber");
            sword.SetMe(game.shooter, game, saber);
            // A step lets the sword's setup take effect before the blade moves.
            Engine.Step();

            blade.transform.position = victim.transform.position;
            Engine.Step();
            // While canTrigger is false, the touch does no damage.
            Assert.Equal(before, health.Health);

            // The blade is moved away and then back, so the next step sees it enter the victim
            // anew rather than stay inside.
            blade.transform.position = victim.transform.position + new Vector3(0, 0, 50);
            Engine.Step();
            sword.canTrigger = true;
            blade.transform.position = victim.transform.position;
            Engine.Step();
            Assert.Equal(before - saber.Damage, health.Health);
            // The recorded attacker is the player name set before the battle.
            Assert.Equal("Ana", health.myAttacker);
        }
    }
}

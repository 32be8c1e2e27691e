// The menu's extras: the hunter trophy room, promo notifications and rate-us, options (music, sound, volume, chat)
// and the "our games" links.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuExtrasTests : MenuTest
    {
        [Fact]
        public void TrophyRoomShowsTheHuntedMonstersAndTheirDetails()
        {
            Helpers.DataCont.hasMonsters = true;
            var monsters = ((Characters)Resources.Load("charactersData")).allMonstersAvailable;
            PlayerPrefs.SetString("HunterTrophy", Helpers.SerializeBinaryDataToString(new Dictionary<int, int> { { monsters[3].id, 1 }, { monsters[0].id, 2 } }));
            LoadScene(0);

            Menu.TrophyRoomFromMain();
            var room = Obj("DF2Canvas/pnlTrophyRoom/Panel/Panel/Container").transform;
            var names = room.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Where(t => t.name == "txtDinoName").Select(t => t.text);
            Assert.Equal(new[] { monsters[0].Name, monsters[3].Name }, names);

            room.GetComponentsInChildren<Button>().First(b => b.name == "imageDinoInfo").onClick.Invoke();
            Assert.True(Obj("DF2Canvas/pnlTrophyDetails").activeSelf);
            Assert.Equal(monsters[0].Name, Text("DF2Canvas/pnlTrophyDetails/Panel/Name"));
        }

        [Fact]
        public void TrophyRoomWithoutTrophiesSaysItIsEmpty()
        {
            Helpers.DataCont.hasMonsters = true;
            LoadScene(0);
            Menu.TrophyRoomFromMain();
            Assert.True(Obj("DF2Canvas/pnlTrophyRoom/txtTrophyRoomInfo").activeSelf);
            Assert.False(Obj("DF2Canvas/pnlTrophyRoom/Panel/Panel").activeSelf);
        }

        [Fact]
        public void PromoPopupShowsItsStoreLinkThenRateUsIsAskedAndNeverAgain()
        {
            Helpers.DataCont.useMasterNotifications = true;
            Helpers.DataCont.useRateUs = true;
            Helpers.DataCont.ratingSessions = 1;
            Constants.POPUPS_FOR_THIS_SESSION_SHOWN = false;
            Constants.RATE_US_SHOWN_FOR_THIS_SESSION = false;
            Helpers.DataCont.allMasterNotifications.Add(new MasterNotification("Block Racer", "Race now", "Promo/racer",
                MasterNotification.MasterNotificationType.Popup, MasterNotification.MasterNotificationVisibility.Session,
                0, 0, true, "", true, DataContainer.RatingPlatform.GooglePlay, "com.example.racer"));
            LoadScene(0);
            Engine.Run(1);

            const string popup = "DF2Canvas/pnlMasterNotificationsPopup/";
            Assert.Equal("Block Racer", Text(popup + "pnlContent/txtTitle"));
            At<Button>(popup + "pnlContent/btnPopupNotificationLink").onClick.Invoke();
            Assert.Contains("Application.OpenURL: market://details?id=com.example.racer", Logs);

            At<Button>(popup + "btnClose").onClick.Invoke();
            Engine.Run(1);
            Assert.True(Obj("DF2Canvas/pnlRateUs").activeSelf);
            At<Button>("DF2Canvas/pnlRateUs/pnlRateContainer/btnRateNever").onClick.Invoke();
            Assert.Equal(1, PlayerPrefs.GetInt("RateNever"));
        }

        [Fact]
        public void OptionsSetMusicSoundVolumeAndChat()
        {
            LoadScene(0);
            Menu.OptionsFromMain();
            Slider music = OptionSlider(ControlSoundMainManu.SliderSoundType.Background);
            Slider sound = OptionSlider(ControlSoundMainManu.SliderSoundType.Effects);
            Slider volume = OptionSlider(ControlSoundMainManu.SliderSoundType.Global);
            Engine.Step();

            music.value = 0.3f;
            sound.value = 0.6f;
            volume.value = 0.8f;
            Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicInBackground"));
            Assert.Equal(0.6f, PlayerPrefs.GetFloat("SoundEffects"));
            Assert.Equal(0.8f, PlayerPrefs.GetFloat("GlobalVolume"));

            var options = Find<MenuOptions>();
            options.Show();
            Assert.Equal(1, PlayerPrefs.GetInt("Chat"));
            Assert.Equal("ON", options.btnChatShowHide.transform.Find("Label").GetComponent<TMPro.TextMeshProUGUI>().text);
            options.Show();
            Assert.Equal(0, PlayerPrefs.GetInt("Chat"));
        }

        [Fact]
        public void OurGamesShowsAPromotedGameWithItsStoreLink()
        {
            LoadScene(0);
            Menu.OpenOurGames();
            var game = OurGame("Block Racer", "com.example.racer");
            Engine.Step();

            game.GetComponent<Button>().onClick.Invoke();
            Assert.Equal("Block Racer", Text("lblOurGameTitle"));
            Assert.Equal("amzn://apps/android?p=com.example.racer", game.url);
            Assert.Empty(Exceptions);
        }

        /// <summary>A volume slider of the options panel, as the scene holds it.</summary>
        static Slider OptionSlider(ControlSoundMainManu.SliderSoundType type)
        {
            var go = new GameObject("sld" + type);
            go.transform.SetParent(Obj("DF2Canvas/pnlOptions").transform);
            var slider = go.AddComponent<Slider>();
            var control = go.AddComponent<ControlSoundMainManu>();
            control.soundType = type;
            control.cameraAudio = Find<CameraAudioMainMenu>();
            return slider;
        }

        /// <summary>A game item of the "our games" panel, as the scene holds it.</summary>
        static BlockGameBinder OurGame(string name, string bundle)
        {
            var go = new GameObject(name);
            go.transform.SetParent(Obj("DF2Canvas/pnlOurGames/GamesScroller").transform);
            go.AddComponent<Button>();
            var game = go.AddComponent<BlockGameBinder>();
            game.gameName = name;
            game.androidBundleStore = bundle;
            return game;
        }
    }
}

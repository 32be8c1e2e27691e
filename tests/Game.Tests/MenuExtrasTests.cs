// The menu's extras: the hunter trophy room, promo notifications and rate-us, options (music, sound, volume, chat)
// and the "our games" links.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuExtrasTests : MenuTest
    {
        /// <summary>
        /// Saves a trophy map of monster id to count under HunterTrophy and expects the room to
        /// list names in the monster list's order. The save puts monsters[3] first and monsters[0]
        /// second, yet the room shows monsters[0] then monsters[3]. Tapping the first row's info
        /// button then opens monsters[0]'s details panel.
        /// </summary>
        [Fact]
        public void TrophyRoomShowsTheHuntedMonstersAndTheirDetails()
        {
            // The trophy room depends on monster data, so hasMonsters is switched on before the
            // scene loads and reads it.
            Helpers.DataCont.hasMonsters = true;
            var monsters = ((Characters)Resources.Load("charactersData")).allMonstersAvailable;
            // Written before LoadScene so the room is built from this saved map on start.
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

        /// <summary>
        /// With no HunterTrophy key saved, the room shows its info text and hides the container
        /// panel that would hold the rows.
        /// </summary>
        [Fact]
        public void TrophyRoomWithoutTrophiesSaysItIsEmpty()
        {
            Helpers.DataCont.hasMonsters = true;
            LoadScene(0);
            Menu.TrophyRoomFromMain();
            Assert.True(Obj("DF2Canvas/pnlTrophyRoom/txtTrophyRoomInfo").activeSelf);
            Assert.False(Obj("DF2Canvas/pnlTrophyRoom/Panel/Panel").activeSelf);
        }

        /// <summary>
        /// The ordering is tested: the rate-us panel stays hidden while the promo popup is open. It
        /// appears only after the popup is closed and a second passes. Choosing never saves
        /// RateNever as 1.
        /// </summary>
        [Fact]
        public void PromoPopupShowsItsLinkThenRateUsIsAskedOnTheRatingSessionAndNeverAgain()
        {
            PlayerPrefs.SetInt("CurrentSession", Helpers.DataCont.ratingSessions - 1); // this start is a rating session
            LoadScene(0);
            Run("wait 1");

            const string popup = "DF2Canvas/pnlMasterNotificationsPopup/";
            Assert.Equal("Kart Game", Text(popup + "pnlContent/txtTitle"));
            Run("click " + popup + "pnlContent/btnPopupNotificationLink");
            // The link is not opened in a browser; the test only checks the URL call that the host
            // writes to the log.
            Assert.Contains("Application.OpenURL: https://kart.example/", Logs);

            Assert.False(Obj("DF2Canvas/pnlRateUs").activeSelf);
            Run("click " + popup + "btnClose");
            Run("wait 1");
            Run("click DF2Canvas/pnlRateUs/pnlRateContainer/btnRateNever");
            Assert.Equal(1, PlayerPrefs.GetInt("RateNever"));
        }

        /// <summary>
        /// Each slider value is saved to its own PlayerPrefs key, and the music level also reaches
        /// the menu camera's audio component.
        /// </summary>
        [Fact]
        public void OptionsSetMusicSoundVolumeAndChat()
        {
            LoadScene(0);
            Run("call DfManager.OptionsFromMain");
            Run("call UnityEngine.UI.Slider.set_value@DF2Canvas/pnlOptions/sldMusic 0.3");
            Run("call UnityEngine.UI.Slider.set_value@DF2Canvas/pnlOptions/sldSound 0.6");
            Run("call UnityEngine.UI.Slider.set_value@DF2Canvas/pnlOptions/sldVolume 0.8");
            Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicInBackground"));
            Assert.Equal(0.6f, PlayerPrefs.GetFloat("SoundEffects"));
            Assert.Equal(0.8f, PlayerPrefs.GetFloat("GlobalVolume"));
            Assert.Equal(0.3f, Find<CameraAudioMainMenu>().MusicInBackground);

            var options = Find<MenuOptions>();
            // Show flips the chat setting on each call. The first call saves 1 and labels the
            // button ON, and the second saves 0.
            options.Show();
            Assert.Equal(1, PlayerPrefs.GetInt("Chat"));
            Assert.Equal("ON", options.btnChatShowHide.transform.Find("Label").GetComponent<TMPro.TextMeshProUGUI>().text);
            options.Show();
            Assert.Equal(0, PlayerPrefs.GetInt("Chat"));
        }

        /// <summary>
        /// Tapping the first tile in the scroller shows its title in lblOurGameTitle, and the
        /// tile's binder holds the store link it would open.
        /// </summary>
        [Fact]
        public void OurGamesShowsAPromotedGameWithItsStoreLink()
        {
            LoadScene(0);
            Run("click btnOurGames");
            Run("click DF2Canvas/pnlOurGames/GamesScroller/OurGame1");
            Assert.Equal("Kart Game", Text("lblOurGameTitle"));
            Assert.Equal("amzn://apps/android?p=com.example.kart", At<BlockGameBinder>("DF2Canvas/pnlOurGames/GamesScroller/OurGame1").url);
            // Exceptions gathers errors raised during the run, so an empty list means none of
            // these taps threw.
            Assert.Empty(Exceptions);
        }
    }
}

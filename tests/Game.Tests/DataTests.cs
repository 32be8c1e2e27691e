// The game's shared data: what the menu loads from Resources, and a gun's progress saved to and read back from PlayerPrefs.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DataTests : GameTest
    {
        [Fact]
        public void MenuDataLoadsFromResources()
        {
            var data = (DataContainer)Resources.Load("dataContainer");
            var characters = (Characters)Resources.Load("CharactersData");
            Assert.NotEmpty(data.allGuns);
            Assert.NotEmpty(data.allGunsAvailable);
            Assert.NotEmpty(data.allMapsForGame.MapsForGame);
            Assert.Contains(data.allGameModesForGame, m => m.has_mode);
            Assert.NotEmpty(characters.allCharacters);
            Assert.False(string.IsNullOrEmpty(Resources.Load<TextAsset>("AchievementsSettings").text));
        }

        [Fact]
        public void BoughtAndUpgradedGunIsSavedAndReadBack()
        {
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer");
            GunDefinition.SetMyGunsFirstTime();
            GunClass gun = GunDefinition.allMyGuns.First(g => !g.Unlocked && g.gunLevels.Count > 2);
            gun.Unlocked = true;
            GunDefinition.UpgradeById(gun.ID, 2);
            gun.Experience = 40;
            Helpers.DataCont.SaveGunDataToPlayerPrefs();

            GunDefinition.SetMyGunsFirstTime();
            Assert.False(GunDefinition.FindMyByID(gun.ID).Unlocked);
            Helpers.DataCont.LoadGunData();

            GunClass loaded = GunDefinition.FindMyByID(gun.ID);
            Assert.True(loaded.Unlocked);
            Assert.Equal(2, loaded.GunLevel);
            Assert.Equal(40, loaded.Experience);
            Assert.Equal(gun.gunLevels[2].damage, loaded.Damage);
        }
    }
}

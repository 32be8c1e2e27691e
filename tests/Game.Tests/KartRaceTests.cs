// The kart race (scene 5): countdown, checkpoints and laps, a power-up, the finish and the coins. The stand-in has no
// wheel physics, so the test lays the track out (its points and the start grid are scene content) and drives the
// player's car by moving it from checkpoint to checkpoint.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class KartRaceTests : GameTest
    {
        static readonly Vector3[] Corners = { new Vector3(0, 0, 0), new Vector3(100, 0, 0), new Vector3(100, 0, 100), new Vector3(0, 0, 100) };

        static Generator StartRace()
        {
            LoadScene(0);
            SceneManager.LoadScene(5);
            Engine.Run(1);
            for (int i = 0; i < 4; i++)
            {
                GameObject.Find("Track/Point" + (i + 1)).transform.position = Corners[i];
                GameObject.Find("StartPositions/Grid" + (i + 1)).transform.position = new Vector3(-4 * i, 0, -40);
            }
            Host.Commands.Click("CarsCanvas/pnlMain/btnStart");
            Engine.Run(2);
            return Find<Generator>();
        }

        [Fact]
        public void PlayerWhoDrivesFourLapsFirstWinsFiveCoins()
        {
            Generator generator = StartRace();
            CarsGameManager game = Find<CarsGameManager>();
            Assert.Equal(4, generator.PlayersList.Count);
            Assert.Equal("3", game.lblNotification.text);
            Engine.Run(3);
            Assert.True(generator.Player.RaceStarted);

            Transform car = generator.Player.transform.Find("Physics");
            for (int lap = 0; lap < Constants.LAPSCOUNT; lap++)
                foreach (Vector3 corner in Corners)
                {
                    car.position = corner;
                    Engine.Run(1.5f);
                }
            Assert.True(generator.Player.Finished);
            Assert.Equal(1, generator.Player.PositionOnLB);
            Assert.Equal(20 + 5, PlayerPrefs.GetInt("Coins"));
            Assert.All(generator.PlayersList, p => Assert.False(p.RaceStarted));
        }

        [Fact]
        public void TeslaSlowsNearbyRivalsButNotShieldedOnes()
        {
            Generator generator = StartRace();
            Engine.Run(3);
            VehicleController[] rivals = generator.PlayersList.Where(p => p.Ai).ToArray();
            rivals[0].Shielded = true;
            generator.Player.PickUpType = PickUpType.Tesla;
            Host.Commands.Click("CarsCanvas/pnlHud/btnBoost");
            Assert.False(rivals[0].Electrocuted);
            Assert.True(rivals[1].Electrocuted && rivals[2].Electrocuted);
            Assert.Equal(100, rivals[1].horsepower);
            Assert.Equal(PickUpType.None, generator.Player.PickUpType);
            Engine.Run(5.5f);
            Assert.False(rivals[1].Electrocuted);
            Assert.NotEqual(100, rivals[1].horsepower);
        }
    }
}

// The kart race (scene 5): countdown, route points and laps, power-ups, the finish and the coins, on the scene row's
// track (a loop of route points on flat ground), with the cars' rigidbodies moved by the stand-in's physics.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class KartRaceTests : GameTest
    {
        static Generator StartRace()
        {
            LoadScene(0);
            SceneManager.LoadScene(5);
            Engine.Run(1);
            Run("click CarsCanvas/pnlMain/btnToggleControls"); // the arrows: the car accelerates by itself
            Run("click CarsCanvas/pnlMain/btnStart");
            Engine.Run(2);
            return Find<Generator>();
        }

        /// <summary>Steers with the HUD's arrows toward the next route point, as a player following the track does, brakes
        /// before a point when going fast and uses each power-up picked up on a straight, until the player's race is over; gives the number of power-ups used.</summary>
        static int Drive(Generator generator)
        {
            int used = 0;
            bool braking = false;
            GameObject boost = GameObject.Find("CarsCanvas/pnlHud/btnBoost");
            var points = Find<PointsController>().corners.Select(p => p.transform.position).ToList();
            Transform car = generator.Player.transform.Find("Physics");
            int next = 0;
            for (float end = Time.time + 120; Time.time < end && !generator.Player.Finished;)
            {
                Vector3 to = points[next] - car.position;
                if (new Vector3(to.x, 0, to.z).magnitude < 15) next = (next + 1) % points.Count;
                if (boost.activeInHierarchy && generator.Player.PickUpType != PickUpType.None && to.magnitude > 40) { Run("click CarsCanvas/pnlHud/btnBoost"); used++; }
                bool brake = car.GetComponent<Rigidbody>().velocity.magnitude > 45 && to.magnitude < 60;
                if (brake != braking) Run(brake ? "call CarsGameManager.StartBraking" : "call CarsGameManager.StopBraking");
                braking = brake;
                float turn = Vector3.Dot(car.forward, to) < 0 ? 1 : Vector3.Cross(car.forward, to.normalized).y;
                Run(turn > 0.1f ? "call CarsGameManager.GoRight" : turn < -0.1f ? "call CarsGameManager.GoLeft" : "call CarsGameManager.ResetSteering");
            }
            return used;
        }

        [Fact]
        public void PlayerDrivesFourLapsAgainstTheBotsAndIsPaidForThePlace()
        {
            Generator generator = StartRace();
            CarsGameManager game = Find<CarsGameManager>();
            Assert.Equal(4, generator.PlayersList.Count);
            Assert.Equal("3", game.lblNotification.text);
            Engine.Run(3);
            Assert.True(generator.Player.RaceStarted);

            Assert.True(Drive(generator) > 0); // the power-ups on the track
            Engine.Run(1);

            Assert.True(generator.Player.Finished);
            Assert.Equal(Constants.LAPSCOUNT * 8, generator.Player.Position);
            int place = generator.Player.PositionOnLB;
            Assert.Equal(20 + new[] { 5, 3, 1, 0 }[place - 1], PlayerPrefs.GetInt("Coins"));
            Assert.All(generator.PlayersList, p => Assert.False(p.RaceStarted));
            Assert.True(generator.PlayersList.Count(p => p.Ai && p.Position >= 3 * 8) >= 2); // the bots went round too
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

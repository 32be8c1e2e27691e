// The match (map scenes 1-3): a match started from the menu, the player and bots in it, and what the match computes.
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class MatchTests : GameTest
    {
        public MatchTests()
        {
            // The menu hands a match its state through these statics; each test starts from the game's own defaults.
            Constants.IS_SINGLE_PLAYER = false; Constants.DEATHMACH = false; Constants.TEAM_PLAYER = 0;
            Constants.GAMEMODE = ModType.shooter; Constants.TPS_CAMERA = false; Constants.PAUSED = false; Constants.CAN_SHOOT = true;
            Random.InitState(7);
        }

        /// <summary>The menu with a player name, as after the profile screen.</summary>
        static DfManager Menu()
        {
            LoadScene(0);
            PlayerPrefs.SetString("playerName", "Tester");
            Engine.Run(1);
            return Find<DfManager>();
        }

        static GameManager HostDeathmatch()
        {
            DfManager menu = Menu();
            menu.CheckedDeathmatch();
            menu.StartMultiplayer();
            Engine.Run(3);
            return Find<GameManager>();
        }

        static GameManager StartSurvival()
        {
            DfManager menu = Menu();
            menu.SurvivalFromMainMenu();
            menu.StartSurvival();
            Engine.Run(3);
            return Find<GameManager>();
        }

        [Fact]
        public void HostedTeamMatchPutsThePlayerInTheChosenTeamWithBots()
        {
            DfManager menu = Menu();
            menu.CheckedTeamfight();
            menu.StartMultiplayer();
            Engine.Run(1);
            menu.AddPlayerToBlueTeam();
            menu.CreateRoomGlobal();
            Engine.Run(61); // a bot joins 10-20 s after the start and after each bot 3-20 s more

            GameManager gm = Find<GameManager>();
            Assert.Equal(1, Engine.LoadedScene);
            Assert.True(Network.isServer);
            Assert.Equal(Constants.TEAM_BLUE, gm.shooter.GetComponent<HealthAndDamage>().myTeam);
            Assert.True(gm.pnlHud.gameObject.activeSelf);
            var bots = Find<PlayerDatabase>().PlayerList.Where(p => p.isAI).ToList();
            Assert.True(bots.Count >= 2, string.Join(",", bots.Select(b => b.playerTeam)));
            Assert.All(bots, b => Assert.Contains(b.playerTeam, new[] { Constants.TEAM_RED, Constants.TEAM_BLUE }));
        }

        [Fact]
        public void DeathmatchSpawnsTheFirstCharacterWithItsMecanimControllerAndAnActiveGun()
        {
            GameManager gm = HostDeathmatch();

            CharConnector player = gm.character;
            Assert.Same(Helpers.GetShooter(), gm.shooter);
            Assert.Equal(Helpers.CharactersData.GetFirstCharacter().ID, player.Character.ID);
            Assert.IsType<MecanimControllerAnimBased>(player.AnimCtrl);
            Assert.Equal(player.Character.vitalityPoints, player.hDamage.Health);
            Assert.Contains(gm.GunSelected, GunDefinition.AllActivateGuns());
            Assert.Same(gm.GunSelected, player.GunSelected);
        }

        [Fact]
        public void HunterMonstersRunTheirSpeciesControllerAndADinoBitesBack()
        {
            Constants.GAMEMODE = ModType.hunter; // as HunterFromMain sets it
            GameManager gm = HostDeathmatch();
            Engine.Run(40);

            var monsters = Object.FindObjectsOfType<CharConnector>().Where(c => c.isMonster).ToList();
            Assert.NotEmpty(monsters);
            Assert.All(monsters, m => Assert.Contains(m.AnimCtrl.GetType().Name, new[] { "Rex", "Raptor", "Triceratops", "Deer", "Guard", "Bear" }));
            // A dino with a bite (the species are drawn at random; a peaceful deer runs from its attacker, and the first
            // seven species of the data have no base attack).
            Component hunter = monsters.Where(m => m.Character.BaseAttack > 0).Select(m => (Component)m.AnimCtrl).First(c => c is Rex || c is Raptor || c is Triceratops);
            // The species controllers are called by name, as CharConnector does.
            hunter.GetType().GetMethod("Deffend").Invoke(hunter, new object[] { Helpers.NetViewID }); // the player hit it
            hunter.transform.position = gm.shooter.transform.position;
            Engine.Step();
            int before = gm.character.hDamage.Health;

            hunter.GetType().GetMethod("Attack").Invoke(hunter, null); // the event of its attack animation

            Assert.True(gm.character.hDamage.Health < before);
        }

        /// <summary>Stops a living bot and puts it 5 m in front of the player's camera; the other bots leave.</summary>
        static CharConnector BotInFront(GameManager gm)
        {
            var bots = Object.FindObjectsOfType<CharConnector>().Where(c => c.isAI).OrderBy(c => c.hDamage.Health <= 0).ToList();
            foreach (var b in bots.Skip(1)) b.gameObject.SetActive(false);
            ((MonoBehaviour)bots[0].AnimCtrl).enabled = false;
            bots[0].GetComponent<NavMeshAgent>().enabled = false;
            bots[0].transform.position = gm.shooter.transform.position + new Vector3(0, 0, 5);
            return bots[0];
        }

        [Fact]
        public void PlayerShootsTheBotInFrontReloadsSwitchesToTheSniperZoomAndStrikesWithTheKnife()
        {
            GameManager gm = HostDeathmatch();
            Engine.Run(25);
            CharConnector bot = BotInFront(gm);
            gm.SelectUnlockWeapon(38); // Uzi
            Engine.Run(1);
            GunClass uzi = gm.GunSelected;
            int health = bot.hDamage.Health;

            gm.Shoot();
            Engine.Run(0.5f);
            gm.StopShoot();
            Assert.True(bot.hDamage.Health < health);
            Assert.Equal(gm.shooter.name, bot.hDamage.myAttacker);
            Assert.True(uzi.BulletsNow < uzi.BulletsInClip);

            gm.ReloadWeapon();
            Engine.Run(1.5f);
            Assert.Equal(uzi.BulletsInClip, uzi.BulletsNow);

            gm.SelectUnlockWeapon(32); // SniperX
            Engine.Run(1);
            gm.Sniper();
            Engine.Run(1);
            Assert.Equal("SniperX", gm.character.weaponInHand.name);
            Assert.True(Helpers.GetMainCamera().fieldOfView < 30f);

            gm.SelectUnlockWeapon(1); // Knife
            Engine.Run(1);
            health = bot.hDamage.Health;
            gm.Shoot();
            gm.character.HitByMelee(); // the swing animation's event
            Assert.Equal(health - gm.GunSelected.Damage, bot.hDamage.Health);
        }

        [Fact]
        public void KillsAreCreditedThePlayerRespawnsAndTheMatchEndGivesTheBestGunXPOnceAndSendsTheScore()
        {
            PlayerPrefs.SetInt("LoggedIn", 1);
            DfManager menu = Menu();
            menu.CheckedTeamfight();
            menu.StartMultiplayer();
            Engine.Run(1);
            menu.AddPlayerToRedTeam();
            menu.CreateRoomGlobal();
            Engine.Run(40);
            GameManager gm = Find<GameManager>();
            PlayerDatabase db = Find<PlayerDatabase>();
            CharConnector bot = Object.FindObjectsOfType<CharConnector>().First(c => c.isAI && c.hDamage.myTeam == Constants.TEAM_BLUE);
            GunClass gun = GunDefinition.FindMyByID(gm.GunSelected.ID);
            int xp = gun.Experience;

            bot.hDamage.myAttacker = gm.shooter.name;
            bot.hDamage.JustHited(1000, 0, Helpers.NetViewID);
            gm.character.hDamage.myAttacker = bot.name;
            gm.character.hDamage.JustHited(1000, 0, bot.GetComponent<NetworkView>().viewID.ToString());
            Assert.Equal(1, db.PlayerList.First(p => p.networkViewID == Helpers.NetViewID).playerKills);
            Assert.Equal(1, db.PlayerList.First(p => p.playerName == bot.name).playerKills);
            Assert.True(gm.iAmDead);
            Engine.Run(6);
            Assert.False(gm.iAmDead);
            Assert.Equal(gm.character.Character.vitalityPoints, gm.character.hDamage.Health);

            Engine.Run(75); // a team round lasts 120 s
            Assert.True(gm.IsGameFinished);
            Assert.InRange(gun.Experience - xp, 250, 350);
            Engine.Run(0.5f);
            string top = new System.Net.Http.HttpClient().GetStringAsync(WWW.ServerBase + "/Service/UserService/GetTop/4073").Result;
            Assert.Contains("Tester", top);
        }

        /// <summary>The player walks onto a pickup of the pool: the pickup prefab's kind and the touch its trigger
        /// reports.</summary>
        static void Pick(GameManager gm, string pool, SuplementType kind)
        {
            var pickup = gm.GetAvailableSupplement(pool).GetComponent<Supplement>();
            gm.allSupplementsDroppedEver.Add(new SupplementHelper { id = pickup.id, isActive = true, name = pool });
            pickup.gameObject.SetActive(true);
            pickup.SuplementType = kind;
            Engine.Step();
            pickup.SendMessage("OnTriggerEnter", gm.shooter.GetComponent<Collider>());
            Assert.False(pickup.gameObject.activeSelf);
        }

        [Fact]
        public void AKillDropsASupplementPickupsPayCoinsAndHealthAndTheShopSellsFullHealth()
        {
            GameManager gm = HostDeathmatch();
            Engine.Run(25);
            CharConnector bot = BotInFront(gm);
            Engine.Run(6); // a player the bots killed meanwhile is back
            Shop shop = Find<Shop>();
            bot.hDamage.myAttacker = gm.shooter.name;
            bot.hDamage.JustHited(1000, 0, Helpers.NetViewID);
            Engine.Step();
            Assert.Contains(Object.FindObjectsOfType<Supplement>(), s => Vector3.Distance(s.transform.position, bot.transform.position) < 2f);
            Assert.NotEmpty(gm.allSupplementsDroppedEver);

            int coins = shop.Crystals;
            Pick(gm, "Coin", SuplementType.Coin);
            Assert.Equal(coins + 1, shop.Crystals);

            gm.character.hDamage.Health = 50;
            Pick(gm, "Medkit", SuplementType.MedicKit);
            Assert.Equal(gm.MaxHealth, gm.character.hDamage.Health);

            gm.character.hDamage.Health = 50;
            shop.BuyMaxHealth();
            Assert.Equal(gm.MaxHealth, gm.character.hDamage.Health);
            Assert.Equal(coins, shop.Crystals);
        }

        [Fact]
        public void HunterGrabsTheLootOfTheDinoHeKilledAndKeepsItsTrophy()
        {
            Constants.GAMEMODE = ModType.hunter;
            GameManager gm = HostDeathmatch();
            Engine.Run(30);
            CharConnector dino = Object.FindObjectsOfType<CharConnector>().First(c => c.isMonster);
            RaidLoot loot = dino.transform.Find("Loot").GetComponent<RaidLoot>(); // the prefab's loot, as SetLootsFromServer finds it
            Engine.Step();
            Assert.Same(loot, dino.myLoot);

            dino.hDamage.myAttacker = gm.shooter.name;
            dino.hDamage.JustHited(5000, 0, Helpers.NetViewID);
            Assert.True(loot.gameObject.activeSelf);
            Assert.Same(loot, gm.lootList.Values.Single());

            loot.SendMessage("OnTriggerEnter", gm.shooter.GetComponent<Collider>()); // the player walks into it
            Assert.Same(gm.shooter.transform, loot.transform.parent);
            Engine.Run(11);

            Assert.Empty(gm.lootList);
            var trophies = (System.Collections.Generic.Dictionary<int, int>)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter()
                .Deserialize(new System.IO.MemoryStream(System.Convert.FromBase64String(PlayerPrefs.GetString("HunterTrophy"))));
            Assert.Equal(1, trophies[dino.Character.id]);
        }

        [Fact]
        public void HideAndSeekSeekerTagsAHiderAndTheRoundEndsWithTheRadarOn()
        {
            Constants.GAMEMODE = ModType.HnS;
            GameManager gm = HostDeathmatch();
            Engine.Run(25);
            Find<ServerControl>().CallRPCSetSeeker(Helpers.NetViewID, 120f, "Tester"); // the server makes the player seeker
            Engine.Run(11); // the seeker's countdown
            CharConnector hider = BotInFront(gm);
            Assert.Equal(2, hider.hDamage.myTeam);

            gm.ShootHnS(new Vector2(Screen.width / 2, Screen.height / 2));
            Engine.Step();
            Assert.Equal(1, hider.hDamage.myTeam);

            Engine.Run(125);
            Assert.True(gm.IsGameFinished);
            Assert.True(gm.myRadar.gameObject.activeSelf);
        }

        [Fact]
        public void EggHuntRoundRunsWithTheBotsOnTheHideAndSeekController()
        {
            Constants.GAMEMODE = ModType.eggHunt;
            GameManager gm = HostDeathmatch();
            Engine.Run(30);

            Assert.True(gm.timerRunning);
            Assert.InRange(gm.tdmTimer, 60f, 119f);
            Assert.All(Object.FindObjectsOfType<CharConnector>(), c => Assert.IsType<MecanimControllerAnimBasedHnS>(c.AnimCtrl));
            Assert.False(gm.iAmDead);
        }

        /// <summary>A hazard of the map (scene content with its trigger) touched by the player.</summary>
        static T Hazard<T>(string name, GameManager gm, string message) where T : MonoBehaviour
        {
            T hazard = GameObject.Find(name).AddComponent<T>();
            Engine.Step();
            hazard.SendMessage(message, gm.shooter.GetComponent<Collider>());
            return hazard;
        }

        [Fact]
        public void LavaBurnsEverySecondADeathZoneHurtsAndARespawnZoneSendsThePlayerToTheStart()
        {
            GameManager gm = StartSurvival();
            foreach (var b in Object.FindObjectsOfType<CharConnector>().Where(c => c.isAI)) b.gameObject.SetActive(false);
            HealthAndDamage me = gm.character.hDamage;
            int health = me.Health;

            LavaDeath lava = Hazard<LavaDeath>("LavaRiver", gm, "OnTriggerStay");
            lava.lava = true;
            lava.SendMessage("OnTriggerStay", gm.shooter.GetComponent<Collider>());
            Engine.Run(2.5f);
            lava.SendMessage("OnTriggerExit", gm.shooter.GetComponent<Collider>());
            Engine.Run(2);
            Assert.Equal(health - 15, me.Health);

            Hazard<DeathCollider>("Abyss", gm, "OnTriggerEnter");
            Assert.Equal(health - 115, me.Health);

            gm.shooter.transform.position = new Vector3(40, 0, 40);
            Hazard<RespawnCollider>("OutOfMap", gm, "OnTriggerEnter");
            Assert.Contains(gm.shooter.transform.position, Object.FindObjectsOfType<SpawnPosition>().Select(s => s.transform.position)); // the map's spawn points
        }

        [Fact]
        public void AHitOnThePlayerShowsTheHitIndicatorTheRadarTracksThePlayersAndChatReachesTheChatBox()
        {
            GameManager gm = HostDeathmatch();
            // Until the first bot joins (10-20 s): within seconds after that the bots have shot the player dead.
            for (float end = Time.time + 25; Time.time < end && !Object.FindObjectsOfType<CharConnector>().Any(c => c.isAI);) Engine.Step();
            CharConnector bot = BotInFront(gm);

            gm.character.hDamage.myAttacker = bot.name;
            gm.character.hDamage.JustHited(10, 0, bot.GetComponent<NetworkView>().viewID.ToString());
            Engine.Step();
            Assert.Same(bot.transform, gm.tmpTrackedPlayer);
            Assert.True(gm.pnlHud.Find("hitDirectionRotator").gameObject.activeSelf);
            Transform dots = gm.myRadar.transform.Find("imgRotator/dotContainer");
            Assert.Contains(Enumerable.Range(0, dots.childCount).Select(dots.GetChild), d => d.gameObject.activeSelf && d.name == bot.name);

            gm.SendMessageToEveryone("gg");
            Assert.Contains(gm.shooter.name + ":</color></b> gg", gm.MessageBox);
        }

        [Fact]
        public void SurvivalBotHitsThePlayerThroughTheSinglePlayerHit()
        {
            GameManager gm = StartSurvival();
            Engine.Run(1);
            var bot = Object.FindObjectsOfType<CharConnector>().First(c => c.isAI);
            var controller = (MecanimControllerAnimBased)bot.AnimCtrl;
            controller.Player = gm.shooter.transform;
            int before = gm.character.hDamage.Health;

            controller.HitEnemy();

            Assert.True(Constants.DEATHMACH);
            Assert.Equal(before - bot.GunSelected.Damage, gm.character.hDamage.Health);
        }
    }
}

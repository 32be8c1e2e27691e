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

        /// <summary>The menu with a player name, as after the profile screen, its promo popup closed.</summary>
        static DfManager Menu()
        {
            LoadScene(0);
            PlayerPrefs.SetString("playerName", "Tester");
            Engine.Run(1);
            Run("click DF2Canvas/pnlMasterNotificationsPopup/btnClose");
            return Find<DfManager>();
        }

        /// <summary>A deathmatch hosted from the menu; a mode other than the shooter is slid to in the mode carousel (the
        /// hunter's after its main-menu panel's play button).</summary>
        static GameManager HostDeathmatch(ModType mode = ModType.shooter)
        {
            DfManager menu = Menu();
            if (mode == ModType.hunter)
            {
                Run("click DF2Canvas/pnlMainMenu/btnHunterGame");
                Run("click DF2Canvas/pnlHunterGame/btnPlayHunter");
                SlideToMode(mode);
            }
            else if (mode != ModType.shooter)
            {
                Run("call DfManager.GameModesFromMain");
                SlideToMode(mode);
            }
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
            Assert.Equal("240/240", gm.pnlHud.Find("lblHealth").GetComponent<TMPro.TMP_Text>().text); // the character's health
            var bots = Find<PlayerDatabase>().PlayerList.Where(p => p.isAI).ToList();
            Assert.True(bots.Count >= 2, string.Join(",", bots.Select(b => b.playerTeam)));
            Assert.All(bots, b => Assert.Contains(b.playerTeam, new[] { Constants.TEAM_RED, Constants.TEAM_BLUE }));
        }

        [Fact]
        public void HoldingTheJoystickRunsThePlayersAnimationUntilItIsLetGo()
        {
            GameManager gm = HostDeathmatch();
            Animator animator = gm.character.avatarFPS.GetComponent<Animator>();

            Run("call JoystickUGUI.OnPointerDown 75,133");
            Run("wait 0.5");
            Assert.True(animator.GetBool("move"));
            Assert.True(animator.GetFloat("VelocityZ") > 0.5f);
            Run("call JoystickUGUI.OnPointerUp 75,133");
            Run("wait 0.5");
            Assert.False(animator.GetBool("move"));
        }

        [Fact]
        public void DeathmatchSpawnsTheFirstCharacterWithItsMecanimControllerAndAnActiveGun()
        {
            PlayerPrefs.SetInt("AvatarSkin", 2); // the last of the three skin materials, chosen in the menu
            GameManager gm = HostDeathmatch();

            CharConnector player = gm.character;
            Assert.Same(Helpers.GetShooter(), gm.shooter);
            Assert.Equal(Helpers.CharactersData.GetFirstCharacter().ID, player.Character.ID);
            Assert.IsType<MecanimControllerAnimBased>(player.AnimCtrl);
            Assert.Equal(player.Character.vitalityPoints, player.hDamage.Health);
            Assert.Contains(gm.GunSelected, GunDefinition.AllActivateGuns());
            Assert.Same(gm.GunSelected, player.GunSelected);
            Assert.Equal(2, player.hDamage.avatarSkin);
            // On his models (the first-person one reads its material: its own copy, "Skin3 (Instance)", as in Unity).
            Assert.StartsWith(gm.skinMaterial[2].name, player.avatarFPS.GetComponent<AvatarCustomSkin>().avatarMesh.Single().sharedMaterial.name);
            Assert.StartsWith(gm.skinMaterial[2].name, player.avatar.GetComponent<AvatarCustomSkin>().avatarMesh.Single().sharedMaterial.name);
            Assert.False(gm.pnlHud.Find("pnlQuestLog").gameObject.activeSelf);          // the HUD shows no empty quest dialog
        }

        [Fact]
        public void HunterMonstersRunTheirSpeciesControllerStayOnTheGroundAndBite()
        {
            GameManager gm = HostDeathmatch(ModType.hunter);
            Engine.Run(40);

            var monsters = Object.FindObjectsOfType<CharConnector>().Where(c => c.isMonster).ToList();
            Assert.NotEmpty(monsters);
            Assert.All(monsters, m => Assert.Contains(m.AnimCtrl.GetType().Name, new[] { "Rex", "Raptor", "Triceratops", "Deer", "Guard", "Bear" }));
            Assert.All(monsters, m => Assert.Equal(0, m.transform.position.y, 2));      // wandering on the ground
            // A dino with a bite (the first seven species of the data have no base attack) finds the player standing at
            // his spawn, and its bite state's animation event hurts him.
            for (float end = Time.time + 60; Time.time < end && gm.character.hDamage.Health == gm.MaxHealth;) Engine.Step();
            Assert.True(gm.character.hDamage.Health < gm.MaxHealth);
            CharConnector biter = Object.FindObjectsOfType<CharConnector>().First(c => c.name == gm.character.hDamage.myAttacker);
            Assert.True(biter.isMonster && biter.Character.BaseAttack > 0);
        }

        /// <summary>Stops every bot where it stands and puts a living one 5 m in front of the player's camera.</summary>
        static CharConnector BotInFront(GameManager gm)
        {
            var bots = Object.FindObjectsOfType<CharConnector>().Where(c => c.isAI).ToList();
            foreach (var b in bots)
            {
                ((MonoBehaviour)b.AnimCtrl).enabled = false;
                b.GetComponent<NavMeshAgent>().enabled = false;
            }
            CharConnector bot = bots.First(b => b.hDamage.Health > 0); // one the others have not shot dead meanwhile
            bot.transform.position = gm.shooter.transform.position + new Vector3(0, 0, 5);
            return bot;
        }

        [Fact]
        public void TheLookPadTurnsThePlayerOntoTheChosenBotHisShotsKillThenHeReloadsAndZoomsTheSniper()
        {
            GameManager gm = Player.Deathmatch();
            Player.WalkTo(Vector3.zero, 1); // to the middle of the map, before the bots join at the spawns
            CharConnector bot = Player.ABot();
            Player.TurnTo(bot.transform.position);
            Assert.InRange(Vector3.Angle(Player.Me.forward, Player.Way(bot.transform.position)), 0, 1);

            Assert.True(Player.Fight(bot, 38, 15, 30)); // Uzi
            Assert.Equal(gm.shooter.name, bot.hDamage.myAttacker);
            GunClass uzi = gm.GunSelected;
            Assert.True(uzi.BulletsNow < uzi.BulletsInClip);
            Run("call GameManager.ReloadWeapon");
            Run("wait 1.5");
            Assert.Equal(uzi.BulletsInClip, uzi.BulletsNow);

            Run("call GameManager.SelectUnlockWeapon 32"); // SniperX
            Run("wait 1");
            Run("call GameManager.Sniper");
            Run("wait 1");
            Assert.Equal("SniperX", gm.character.weaponInHand.name);
            Assert.True(Helpers.GetMainCamera().fieldOfView < 30f);
        }

        [Fact]
        public void AKnifeSwingHurtsTheBotInReachByItsAnimationEventThenEndsTheAction()
        {
            GameManager gm = Player.Deathmatch();
            CharConnector bot = Player.FaceABotWith(1, 2); // the knife
            int health = bot.hDamage.Health;

            Run("call GameManager.Shoot");
            Assert.False(Constants.CAN_SHOOT); // the swing holds shooting and movement
            Assert.False(gm.character.PlayerMotor.enabled);
            Run("wait 0.8");
            Assert.True(bot.hDamage.Health < health);
            Assert.True(Constants.CAN_SHOOT);
            Assert.True(gm.character.PlayerMotor.enabled);
            Assert.True(Player.Fight(bot, 1, 3, 60));
        }

        [Fact]
        public void AThrownGrenadeFliesLandsAndExplodesOnTheBotNearby()
        {
            Player.Deathmatch();
            CharConnector bot = Player.FaceABotWith(61, 5); // the M24 grenade
            int health = bot.hDamage.Health;

            Run("call GameManager.Shoot");
            for (float end = Time.time + 0.4f; Time.time < end;) Player.AimAt(bot.transform.position + Vector3.up); // the throw's event, on the bot
            Transform grenade = Find<BombPool>().transform.Cast<Transform>().Single(t => t.name == "Frag_Grenade" && t.gameObject.activeSelf);
            float top = 0;
            for (float end = Time.time + 2; Time.time < end && grenade.position.y > 0; Engine.Step()) top = System.Math.Max(top, grenade.position.y);
            Assert.True(top > 0.2f); // it flew
            Assert.Equal(0, grenade.position.y, 2); // and landed
            Run("wait 3.5");
            Assert.True(bot.hDamage.Health < health);
            Assert.False(grenade.gameObject.activeSelf);
        }

        [Fact]
        public void DeathmatchRoundIsPlayedToTheEndOfItsTimer()
        {
            // 1800 s of a full room's fights, bots coming and going (snipers among them), kill feed and effects: the engine
            // keeps up to the end.
            GameManager gm = Player.Deathmatch();
            Run("wait 1789");
            Assert.False(gm.IsGameFinished);
            // the game's own StopGame, 1800 s after the server let the player join (a few seconds after the room)
            for (float end = Time.unscaledTime + 120; Time.unscaledTime < end && !gm.IsGameFinished;) Engine.Step();
            Assert.True(gm.IsGameFinished);
            Assert.True(GameObject.Find("DF2Canvas_Game/pnlDeathMatch").activeInHierarchy); // the results
        }

        [Fact]
        public void KillsAreCreditedThePlayerRespawnsAndTheWonMatchPaysTheTeamGivesTheBestGunXPOnceAndSendsTheScore()
        {
            PlayerPrefs.SetInt("LoggedIn", 1);
            DfManager menu = Menu();
            menu.CheckedTeamfight();
            menu.StartMultiplayer();
            Engine.Run(1);
            menu.AddPlayerToRedTeam();
            menu.CreateRoomGlobal();
            Random.InitState(2); // bots take a random team: from here a blue one is in by 40 s, whatever the map's load drew
            Engine.Run(40);
            GameManager gm = Find<GameManager>();
            PlayerDatabase db = Find<PlayerDatabase>();
            CharConnector bot = Object.FindObjectsOfType<CharConnector>().First(c => c.isAI && c.hDamage.myTeam == Constants.TEAM_BLUE);
            System.Func<int> xp = () => GunDefinition.allMyGuns.Sum(g => g.Experience);
            int xpBefore = xp();

            bot.hDamage.myAttacker = gm.shooter.name;
            bot.hDamage.JustHited(1000, 0, Helpers.NetViewID);
            gm.character.hDamage.myAttacker = bot.name;
            gm.character.hDamage.JustHited(1000, 0, bot.GetComponent<NetworkView>().viewID.ToString());
            Assert.Equal(1, db.PlayerList.First(p => p.networkViewID == Helpers.NetViewID).playerKills);
            Assert.Equal(1, db.PlayerList.First(p => p.playerName == bot.name).playerKills);
            Assert.True(gm.iAmDead);
            Engine.Run(6);
            Assert.False(gm.iAmDead);
            Assert.True(gm.shooter.GetComponent<BoxCollider>().enabled); // shots hit him again
            Assert.Equal(gm.character.Character.vitalityPoints, gm.character.hDamage.Health);

            Shop shop = Find<Shop>();
            Engine.Run(65); // a team round lasts 120 s
            // The player's team takes the lead before the end: the player kills blue bots.
            System.Func<int, int> kills = team => db.PlayerList.Where(p => p.playerTeam == team).Sum(p => p.playerKills);
            for (int i = 0; i < 30 && kills(Constants.TEAM_RED) <= kills(Constants.TEAM_BLUE) + 2; i++)
            {
                CharConnector blue = Object.FindObjectsOfType<CharConnector>().FirstOrDefault(c => c.isAI && c.hDamage.myTeam == Constants.TEAM_BLUE && c.hDamage.Health > 0);
                if (blue != null) { blue.hDamage.myAttacker = gm.shooter.name; blue.hDamage.JustHited(1000, 0, Helpers.NetViewID); }
                Engine.Run(0.2f);
            }
            int coins = 0; // the balance before the round's end (a coin that a bot killed beside the player drops is his)
            for (float end = Time.time + 15; Time.time < end && !gm.IsGameFinished;) { coins = shop.Crystals; Engine.Step(); }
            Engine.Run(1);
            Assert.True(gm.IsGameFinished);
            Assert.Equal(Constants.TEAM_RED, db.GetVinnerTeam());
            Assert.Equal(coins + Constants.REWARD_VICTORIOUS_TEAM, shop.Crystals);
            Assert.InRange(xp() - xpBefore, 250, 350); // the best gun's
            Engine.Run(0.5f);
            string top = new System.Net.Http.HttpClient().GetStringAsync(WWW.ServerBase + "/Service/UserService/GetTop/4073").Result;
            Assert.Contains("\"Nick\":\"Tester\",\"Email\":\"\",\"Score\":" + Achivements.singleton.AchivementPoints + "}", top); // the player's achievement points
        }

        [Fact]
        public void KilledBotsDropPickupsThatPayCoinsAndHealthWhenWalkedOverAndTheShopSellsFullHealth()
        {
            GameManager gm = Player.Deathmatch();
            Player.WalkTo(Vector3.zero, 1); // to the middle of the map, before the bots join at the spawns
            Shop shop = Find<Shop>();
            bool paid = false, healed = false;
            for (int kills = 0; kills < 10 && !(paid && healed); kills++)
            {
                Player.Fight(Player.ABot(), 38, 15, 30);
                Engine.Step();
                for (float end = Time.time + 10; gm.iAmDead && Time.time < end;) Engine.Step(); // the bots shot him meanwhile: he respawns
                var dropped = Object.FindObjectsOfType<Supplement>().Where(s => s.gameObject.activeInHierarchy).ToList();
                Supplement coin = dropped.FirstOrDefault(s => s.SuplementType == SuplementType.Coin);
                if (coin != null && !paid)
                {
                    int coins = shop.Crystals, collected = PlayerPrefs.GetInt("CollectedCoins");
                    Player.WalkTo(coin.transform, 0.3f);
                    Assert.False(coin.gameObject.activeSelf);
                    Assert.Equal(coins + 1, shop.Crystals);
                    Assert.Equal(collected + 1, PlayerPrefs.GetInt("CollectedCoins")); // what a rewarded video doubles
                    paid = true;
                }
                Supplement medkit = dropped.FirstOrDefault(s => s.SuplementType == SuplementType.MedicKit && s.gameObject.activeInHierarchy);
                if (medkit != null && !healed && gm.character.hDamage.Health < gm.MaxHealth)
                {
                    Player.WalkTo(medkit.transform, 0.3f);
                    Assert.False(medkit.gameObject.activeSelf);
                    Assert.Equal(gm.MaxHealth, gm.character.hDamage.Health);
                    healed = true;
                }
            }
            Assert.True(paid && healed);

            for (float end = Time.time + 60; Time.time < end && gm.character.hDamage.Health == gm.MaxHealth;) Engine.Step(); // the bots hit the player
            int before = shop.Crystals;
            Run("call Shop.BuyMaxHealth");
            Assert.Equal(gm.MaxHealth, gm.character.hDamage.Health);
            Assert.True(shop.Crystals < before);
        }

        [Fact]
        public void HunterGrabsTheLootOfTheDinoHeKilledAndKeepsItsTrophy()
        {
            GameManager gm = HostDeathmatch(ModType.hunter);
            Engine.Run(30);
            CharConnector dino = Object.FindObjectsOfType<CharConnector>().First(c => c.isMonster);
            RaidLoot loot = dino.myLoot;                                         // the prefab's Loot part
            Assert.Same(dino.transform, loot.transform.parent);
            TMPro.TMP_Text left = gm.Hud.transform.Find("DinoPanelContainer/" + dino.Character.id + "/dinoInfoButton/dinoLeft").GetComponent<TMPro.TMP_Text>();
            Assert.True(int.Parse(left.text) >= 1);                              // the HUD's trophy panel counts the monsters of its kind

            Assert.True(Player.Fight(dino, 38, 15, 40));                         // the Uzi
            Assert.True(loot.gameObject.activeSelf);                            // dropped where the dino fell
            Assert.Same(loot, gm.lootList.Values.Single());

            Player.WalkTo(loot.transform, 0.5f);
            Assert.Same(gm.shooter.transform, loot.transform.parent);
            Engine.Run(11);

            Assert.Empty(gm.lootList);
            var trophies = (System.Collections.Generic.Dictionary<int, int>)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter()
                .Deserialize(new System.IO.MemoryStream(System.Convert.FromBase64String(PlayerPrefs.GetString("HunterTrophy"))));
            Assert.Equal(1, trophies[dino.Character.id]);
        }

        [Fact]
        public void ASniperBotFindsACharacterInSightByHisHeadAndShootsAtHim()
        {
            GameManager gm = Player.Deathmatch();
            CharConnector sniper = null;
            for (float end = Time.time + 300; Time.time < end && sniper == null; Engine.Step()) // a bot draws its gun as it comes back
                sniper = Object.FindObjectsOfType<CharConnector>().FirstOrDefault(c => c.isAI && c.animType == GunType.Sniper && c.hDamage.Health > 0);
            GameObject target = null;
            for (int i = 0; i < 30 && target == null; i++, Engine.Step()) target = gm.GetMeEnemyforSniper(sniper.cameraFPS.gameObject); // its ChangeSniperTarget's ask
            Assert.NotNull(target.GetComponent<CharConnector>());
            Assert.NotSame(sniper.gameObject, target);

            bool hit = false; // a character's health drops by his shot
            for (float end = Time.time + 30; Time.time < end && !hit && sniper.animType == GunType.Sniper;)
            {
                var health = Object.FindObjectsOfType<CharConnector>().ToDictionary(c => c, c => c.hDamage.Health);
                Engine.Step();
                hit = health.Any(h => h.Key.hDamage.Health < h.Value && h.Key.hDamage.myAttacker == sniper.name);
            }
            Assert.True(hit);
        }

        [Fact]
        public void AHuntersBearSearchesForPreyPastTheMapsProps()
        {
            var exceptions = new System.Collections.Generic.List<string>();
            Application.logMessageReceived += (message, stack, type) => { if (type == LogType.Exception) exceptions.Add(message); };
            HostDeathmatch(ModType.hunter);
            Bear bear = null;
            for (float end = Time.time + 120; Time.time < end && bear == null; Engine.Step()) bear = Find<Bear>();
            Assert.Contains(Physics.OverlapSphere(bear.transform.position, 20, 1), c => !c.CompareTag("Player")); // a prop in its reach

            Engine.Run(7); // its searches, every 3 s
            Assert.Empty(exceptions);
        }

        [Fact]
        public void HideAndSeekSeekerTagsAHiderAndTheRoundEndsWithTheRadarOn()
        {
            GameManager gm = HostDeathmatch(ModType.HnS);
            Engine.Run(25);
            Find<ServerControl>().CallRPCSetSeeker(Helpers.NetViewID, 120f, "Tester"); // the server makes the player seeker
            Engine.Run(11); // the seeker's countdown
            CharConnector hider = BotInFront(gm);
            Assert.Equal(2, hider.hDamage.myTeam);

            Run("call CameraControl.OnPointerUp 640,360"); // a tap on him, on the look pad
            Assert.Equal(1, hider.hDamage.myTeam);

            Engine.Run(125);
            Assert.True(gm.IsGameFinished);
            Assert.True(gm.myRadar.gameObject.activeSelf);
        }

        [Fact]
        public void HideAndSeekBotSeekerTagsHidersWithoutAnException()
        {
            GameManager gm = HostDeathmatch(ModType.HnS);
            string exception = null;
            Application.logMessageReceived += (message, stack, type) => { if (type == LogType.Exception) exception = exception ?? message; };
            Engine.Run(25);
            CharConnector seeker = Object.FindObjectsOfType<CharConnector>().First(c => c.isAI);
            Find<ServerControl>().CallRPCSetSeeker(seeker.GetComponent<NetworkView>().viewID.ToString(), 120f, seeker.name);
            int seekers = 1;
            for (int second = 0; second < 125; second++) // the round: the bot walks from hiding spot to hiding spot
            {
                Engine.Run(1);
                seekers = System.Math.Max(seekers, Object.FindObjectsOfType<CharConnector>().Count(c => c.hDamage.myTeam == 1));
            }
            Assert.True(seekers > 1); // the hiders he tagged seek with him
            Assert.Null(exception);
        }

        [Fact]
        public void EggHuntRoundCountsTheEggThePlayerWalksOverWithTheBotsOnTheHideAndSeekController()
        {
            GameManager gm = HostDeathmatch(ModType.eggHunt);
            // The eggs stand at the map's egg positions; the player walks over the nearest.
            CollectableObject egg = Object.FindObjectsOfType<CollectableObject>().OrderBy(e => Player.DistanceTo(e.transform.position)).First();
            Player.WalkTo(egg.transform, 0.5f);
            Assert.False(egg.Active);
            Assert.Equal(1, Find<CollectableManager>().allPlayerCollectableTracker[egg.InformationID][Helpers.NetViewID].collected);
            Assert.Equal(1, PlayerPrefs.GetInt("EggsCollected")); // the saved total counts his first egg
            Engine.Run(30);

            Assert.True(gm.timerRunning);
            Assert.InRange(gm.tdmTimer, 60f, 119f);
            Assert.All(Object.FindObjectsOfType<CharConnector>(), c => Assert.IsType<MecanimControllerAnimBasedHnS>(c.AnimCtrl));
            Assert.False(gm.iAmDead);
        }

        [Fact]
        public void SurvivalStartsAndTheMapsLavaBurnsEverySecondItsDropHurtsAndItsEdgeSendsThePlayerBack()
        {
            var errors = new System.Collections.Generic.List<string>();
            Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception) errors.Add(text); };
            GameManager gm = Player.Survival(0);
            Assert.Empty(errors); // the map's own ServerCore stands in for the one the menu destroyed
            Assert.NotNull(ServerControl.instance);
            HealthAndDamage me = gm.character.hDamage;
            int health = me.Health;

            Player.WalkTo(GameObject.Find("LavaRiver").transform, 1);
            Assert.Equal(health - 5, me.Health); // 5 at once
            Run("wait 2");
            Assert.Equal(health - 15, me.Health); // then 5 a second
            Player.WalkTo(GameObject.Find("Abyss").transform, 5); // out of it
            health = me.Health;
            Run("wait 2");
            Assert.Equal(health, me.Health);

            Player.WalkTo(GameObject.Find("Abyss").transform, 0.5f);
            Assert.Equal(health - 100, me.Health);

            Player.WalkTo(GameObject.Find("OutOfMap").transform, 0.5f);
            Assert.True(Vector3.Distance(GameObject.Find("SpawnPos/red/0").transform.position, Player.Me.position) < 1); // the start
        }

        [Fact]
        public void SurvivalHazardKillsTheBotItHurtsNotThePlayer()
        {
            GameManager gm = Player.Survival(1);
            CharConnector bot = Object.FindObjectsOfType<CharConnector>().First(c => c.isAI);
            bot.hDamage.GetDamagedEnvirement(bot.hDamage.Health); // lava's or a fall's single-player damage
            Assert.False(bot.gameObject.activeSelf);       // it dies (and respawns), the player lives on
            Assert.False(gm.iAmDead);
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

            int health = gm.character.hDamage.Health;
            gm.character.hDamage.myAttacker = "Fire";     // a hazard's hit (GetDamagedEnviroment names the hazard)
            gm.character.hDamage.JustHited(10, 0, string.Empty);
            Assert.Equal(health - 10, gm.character.hDamage.Health); // once, whoever else is in the match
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

// Level props of the map scenes: lifts, teleport pads, ladders, terrain parts, the debug console, and the scene
// scripts that only move or show things (doors, trigger animations, the secret spot, river, windmill, radar, parallax,
// slides). The props are scene content that no code looks up, and the match scene's row is filled elsewhere, so each
// test places the props and the player itself.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class LevelPropsTests : GameTest
    {
        static GameObject Trigger(string name, Vector3 position, float size)
        {
            var go = new GameObject(name, typeof(BoxCollider));
            go.GetComponent<BoxCollider>().isTrigger = true;
            go.GetComponent<BoxCollider>().size = Vector3.one * size;
            go.transform.position = position;
            return go;
        }

        static GameObject Player(string name)
        {
            var player = new GameObject(name, typeof(BoxCollider), typeof(Rigidbody)) { tag = "Player" };
            player.GetComponent<Rigidbody>().isKinematic = true;
            return player;
        }

        static void MoveTo(GameObject go, Vector3 position)
        {
            go.transform.position = position;
            Engine.Step();
        }

        [Fact]
        public void LiftShuttlesToItsGoalAndElevateCarriesThePlayerUpThenDown()
        {
            MatchParts.StartMap();
            Lift lift = new GameObject("Lift").AddComponent<Lift>();
            lift.GoalPosition = new Vector3(0, 4, 0);
            Engine.Step();
            Engine.Run(1);
            Assert.InRange(lift.transform.position.y, 1.9f, 2.1f);
            while (lift.GoingToGoal) Engine.Step();
            Assert.True(lift.transform.position == lift.GoalPosition);
            while (!lift.GoingToGoal) Engine.Step();
            Assert.True(lift.transform.position == Vector3.zero);

            GameObject elevator = Trigger("Elevator", new Vector3(20, 0, 0), 4);
            new GameObject("Platform").transform.SetParent(elevator.transform, false);
            foreach (var (from, to) in new[] { (0f, 10f), (10f, 0f) })
            {
                BGTween tween = elevator.AddComponent<BGTween>();
                tween.type = BGTween.Type.Vector3;
                tween.transformEdit = BGTween.TransformEdit.Position;
                tween.vector3ValueStart = new Vector3(20, from, 0);
                tween.vector3ValueEnd = new Vector3(20, to, 0);
                tween.timeDuration = 1;
            }
            elevator.AddComponent<Elevate>();
            GameObject player = Player("Rider");
            Engine.Step();

            MoveTo(player, new Vector3(20, 0, 0));
            Assert.Same(elevator.transform.GetChild(0), player.transform.parent);
            Engine.Run(1.5f);
            Assert.Equal(10, player.transform.position.y, 2);

            player.transform.SetParent(null);
            MoveTo(player, new Vector3(50, 0, 0));
            Engine.Run(3);
            MoveTo(player, elevator.transform.position);
            Engine.Run(1.5f);
            Assert.Equal(0, elevator.transform.position.y, 2);
        }

        [Fact]
        public void TeleportPadMovesThePlayerOnceAndLadderHoldsHimUp()
        {
            MatchParts.StartMap();
            Helpers.SetMainCamera(GameObject.Find("Main Camera").AddComponent<Camera>());
            Helpers.GetMainCamera().gameObject.AddComponent<CameraAudio>();
            GameObject pad = Trigger("Pad", new Vector3(10, 0, 0), 2);
            GameObject tunnel = new GameObject("Tunnel");
            tunnel.transform.position = new Vector3(100, 0, 100);
            foreach (GameObject parent in new[] { pad, pad, tunnel, tunnel })
                new GameObject("Particles", typeof(ParticleSystem)).transform.SetParent(parent.transform, false);
            Teleport teleport = pad.AddComponent<Teleport>();
            teleport.tunnel = tunnel;
            teleport.HaveTunnel = true;

            GameObject player = Player("Walker");
            player.AddComponent<CharConnector>().enabled = false;
            CharacterMotorCS motor = player.AddComponent<CharacterMotorCS>();
            MobileFPSInputController input = player.AddComponent<MobileFPSInputController>();
            input.CanUseTeleport = true;
            Engine.Step();

            MoveTo(player, pad.transform.position);
            Assert.Equal(tunnel.transform.position, player.transform.position);
            Assert.False(input.CanUseTeleport);
            MoveTo(player, pad.transform.position);
            MoveTo(player, pad.transform.position);
            Assert.Equal(pad.transform.position, player.transform.position);

            GameObject ladder = Trigger("Ladder", new Vector3(-10, 0, 0), 2);
            ladder.AddComponent<Ladder>();
            MoveTo(player, ladder.transform.position);
            Engine.Step();
            Assert.True(input.inLadder);
            Assert.Equal(0, motor.movement.gravity);
            MoveTo(player, new Vector3(-30, 0, 0));
            Assert.False(input.inLadder);
            Assert.Equal(20, motor.movement.gravity);
        }

        [Fact]
        public void LeavingTheMiddleZoneFromZoneOneOrTwoSwapsTheTerrainParts()
        {
            MatchParts.StartMap();
            GameObject shooter = Player("Shooter");
            Helpers.SetShooter(shooter);
            GameObject middle = Trigger("Middle", Vector3.zero, 10);
            GameObject bridge = new GameObject("Bridge"), rubble = new GameObject("Rubble");
            TriggerTerenParts parts = middle.AddComponent<TriggerTerenParts>();
            parts.parts = new[] { bridge };
            parts.partsOff = new[] { rubble };
            parts.defaultPartsOff = new[] { rubble };
            GameObject one = Trigger("One", new Vector3(-6, 0, 0), 4), two = Trigger("Two", new Vector3(6, 0, 0), 4);
            one.transform.SetParent(middle.transform, true);
            two.transform.SetParent(middle.transform, true);
            one.AddComponent<TrigerOne>();
            two.AddComponent<TriggerTwo>();
            Engine.Step();
            Assert.False(rubble.activeSelf);

            MoveTo(shooter, Vector3.zero);
            MoveTo(shooter, new Vector3(-4.5f, 0, 0));
            MoveTo(shooter, new Vector3(-7.5f, 0, 0));
            Assert.False(bridge.activeSelf);
            Assert.True(rubble.activeSelf);

            MoveTo(shooter, new Vector3(4.5f, 0, 0));
            MoveTo(shooter, new Vector3(7.5f, 0, 0));
            Assert.True(bridge.activeSelf);
            Assert.False(rubble.activeSelf);
        }

        [Fact]
        public void DebugConsoleListsLogsAndFiltersThem()
        {
            LoadScene(0);
            DebugConsoleNative console = GameObject.Find("DebugConsole").AddComponent<DebugConsoleNative>();
            try
            {
                Debug.Log("first");
                Debug.LogError("second");
                Transform list = GameObject.Find("DebugConsole/Panel/Console/Container").transform;
                var shown = list.GetComponentsInChildren<DebugConsoleLog>().Select(l => l.fullText).ToList();
                Assert.Contains(shown, t => t.StartsWith("[dbg] first"));
                Assert.Contains(shown, t => t.StartsWith("[dbg] second"));

                Host.Commands.Click("DebugConsole/Panel/btnLog");
                shown = list.GetComponentsInChildren<DebugConsoleLog>().Select(l => l.fullText).ToList();
                Assert.DoesNotContain(shown, t => t.StartsWith("[dbg] first"));
                Assert.Contains(shown, t => t.StartsWith("[dbg] second"));

                Host.Commands.Click("DebugConsole/Toggle");
                Assert.Equal(0, Time.timeScale);
                Host.Commands.Click("DebugConsole/Toggle");
                Assert.Equal(1, Time.timeScale);
            }
            finally { Application.logMessageReceived -= console.Log; }
        }

        [Fact]
        public void SceneScriptsThatOnlyMoveOrShowThings()
        {
            MatchParts.StartMap();
            GameObject player = Player("Visitor");
            GameObject door = Trigger("Door", new Vector3(0, 0, 40), 2);
            Doors doors = door.AddComponent<Doors>();
            doors.anim = GameObject.Find("DoorLeaf").AddComponent<Animation>();
            doors.anim.wrapMode = WrapMode.Loop;
            GameObject gate = Trigger("Gate", new Vector3(0, 0, 60), 2);
            TriggerAnimation gateAnimation = gate.AddComponent<TriggerAnimation>();
            gateAnimation.animComponent = GameObject.Find("GateLeaf").AddComponent<Animation>();
            gateAnimation.clip = new AnimationClip { name = "GateOpen" };
            gateAnimation.eventType = TriggerAnimation.TriggerType.Enter;
            Engine.Step();
            GameObject secret = Trigger("Secret", new Vector3(0, 0, 80), 2);
            secret.AddComponent<SecretsFinder>().ID = 7;
            Engine.Step();
            MoveTo(player, door.transform.position);
            Assert.True(doors.anim.IsPlaying("Open"));
            MoveTo(player, gate.transform.position);
            Assert.True(doors.anim.IsPlaying("Close"));
            Assert.Same(gateAnimation.clip, gateAnimation.animComponent.clip);
            MoveTo(player, secret.transform.position);
            Assert.False(secret.activeSelf);

            skriptaReka river = GameObject.Find("River").AddComponent<skriptaReka>();
            Windmill windmill = GameObject.Find("Windmill").AddComponent<Windmill>();
            GameObject.Find("Windmill/Blades");
            SpinAround radar = GameObject.Find("Radar").AddComponent<SpinAround>();
            radar.Radar = true;
            ParalaxBackground parallax = GameObject.Find("Background").AddComponent<ParalaxBackground>();
            parallax.backImage = new GameObject("Back", typeof(RectTransform)).GetComponent<RectTransform>();
            Engine.Run(1);
            Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), parallax.backImage.localScale);
            Assert.Equal(-5f, windmill.transform.eulerAngles.z - 360f, 1);
            Assert.Equal(360f - 50f, radar.transform.eulerAngles.z, 1);

            GameObject slides = GameObject.Find("Slides/Content");
            GridLayoutGroup grid = slides.AddComponent<GridLayoutGroup>();
            grid.cellSize = new Vector2(200, 100);
            grid.spacing = new Vector2(20, 0);
            foreach (string name in new[] { "A", "B", "C" }) GameObject.Find("Slides/Content/" + name);
            slides.transform.parent.gameObject.AddComponent<ScrollRect>().content = slides.GetComponent<RectTransform>();
            slides.transform.parent.gameObject.AddComponent<ScrollRectSnap>();
            SimpleSlideshow slideshow = slides.AddComponent<SimpleSlideshow>();
            Engine.Step();
            slideshow.Next();
            Engine.Run(1);
            Assert.Equal(new Vector2(-220, 0), slides.GetComponent<RectTransform>().offsetMin);
        }
    }
}

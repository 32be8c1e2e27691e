// Level props of the map scenes: lifts, elevators, teleport pads, ladders, doors, terrain parts, the debug console, and the
// scene scripts that only move or show things (trigger animations, the secret spot, river, windmill, radar, parallax,
// slides). The map's row holds the lifts, elevators, teleport pad, ladder, door and debug console, which the player
// walks to from the menu's match; the terrain parts and the scripts that only move or show things are placed by their
// tests.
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

        static GameObject Walker(string name)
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
        public void TheLiftAndTheElevatorCarryUpWhoWalksOnAndTheCabinsDoorSwitchesItsColliderOff()
        {
            Player.Survival(0);
            Collider cabin = GameObject.Find("Elevator").GetComponent<Collider>();
            Player.WalkTo(GameObject.Find("Elevator/Door").transform, 0.5f);
            Assert.False(cabin.enabled);
            Player.WalkTo(GameObject.Find("Lift").transform, 1);
            Assert.True(cabin.enabled);

            float top = 0;
            for (float end = Time.time + 8; Time.time < end; Engine.Step()) top = System.Math.Max(top, Player.Me.position.y);
            Assert.InRange(top, 6, 6.5f); // the lift's goal, 6 m up

            Transform elevator = GameObject.Find("Elevate").transform;
            Player.WalkTo(elevator, 1);
            Assert.Same(elevator.GetChild(0), Player.Me.parent);
            Run("wait 3.5");
            Assert.Equal(8, Player.Me.position.y, 0); // its first tween, 8 m up
        }

        [Fact]
        public void TheTeleportPadMovesTheHiderOnlyOnce()
        {
            Player.HideAndSeek(); // a hider may use the teleport once
            Transform pad = GameObject.Find("Teleport").transform;
            Player.WalkTo(pad, 0.5f);
            Assert.True(Vector3.Distance(GameObject.Find("Teleport/Exit").transform.position, Player.Me.position) < 1);
            Player.WalkTo(pad, 0.5f);
            Run("wait 1");
            Assert.True(Player.DistanceTo(pad.position) < 2);
        }

        [Fact]
        public void TheLadderIsClimbedAndTheDoorOpensAndClosesAsThePlayerPasses()
        {
            Player.Survival(0);
            Player.WalkTo(GameObject.Find("Ladder").transform, 0.5f);
            Run("call JoystickUGUI.OnPointerDown 75,133"); // forward climbs
            Run("wait 1");
            Run("call JoystickUGUI.OnPointerUp 75,133");
            Assert.True(Player.Me.position.y > 2);
            Assert.Equal(0, Player.Me.GetComponent<CharacterMotorCS>().movement.gravity);

            Animation door = GameObject.Find("HouseDoor/Leaf").GetComponent<Animation>();
            Transform doorway = GameObject.Find("HouseDoor").transform;
            Player.WalkTo(doorway, 0.5f);
            Assert.Equal(20, Player.Me.GetComponent<CharacterMotorCS>().movement.gravity); // off the ladder
            Assert.Equal(new[] { "Open" }, door.Cast<AnimationState>().Select(a => a.clip.name)); // the clips it played
            Player.WalkTo(doorway.position + new Vector3(0, 0, 10), 1);
            Assert.Equal(new[] { "Open", "Close" }, door.Cast<AnimationState>().Select(a => a.clip.name));
        }

        [Fact]
        public void LeavingTheMiddleZoneFromZoneOneOrTwoSwapsTheTerrainParts()
        {
            MatchParts.StartMap();
            GameObject shooter = Walker("Shooter");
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
            Player.Survival(0);
            Debug.Log("first");
            Debug.LogError("second");
            Transform list = GameObject.Find("DebugConsole/Panel/Console/Container").transform;
            var shown = list.GetComponentsInChildren<DebugConsoleLog>(true).Select(l => l.fullText).ToList();
            Assert.Contains(shown, t => t.StartsWith("[dbg] first"));
            Assert.Contains(shown, t => t.StartsWith("[dbg] second"));

            Run("click DebugConsole/Toggle"); // opens the console and pauses
            Assert.Equal(0, Time.timeScale);
            Run("click DebugConsole/Panel/btnLog");
            shown = list.GetComponentsInChildren<DebugConsoleLog>().Select(l => l.fullText).ToList();
            Assert.DoesNotContain(shown, t => t.StartsWith("[dbg] first"));
            Assert.Contains(shown, t => t.StartsWith("[dbg] second"));
            Run("click DebugConsole/Toggle");
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void SceneScriptsThatOnlyMoveOrShowThings()
        {
            MatchParts.StartMap();
            GameObject player = Walker("Visitor");
            GameObject gate = Trigger("Gate", new Vector3(0, 0, 60), 2);
            TriggerAnimation gateAnimation = gate.AddComponent<TriggerAnimation>();
            gateAnimation.animComponent = GameObject.Find("GateLeaf").AddComponent<Animation>();
            gateAnimation.clip = new AnimationClip { name = "GateOpen" };
            gateAnimation.eventType = TriggerAnimation.TriggerType.Enter;
            Engine.Step();
            GameObject secret = Trigger("Secret", new Vector3(0, 0, 80), 2);
            secret.AddComponent<SecretsFinder>().ID = 7;
            Engine.Step();
            MoveTo(player, gate.transform.position);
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

// Level props of the map scenes: lifts, elevators, teleport pads, ladders, doors and the debug console, which the map's
// row holds and the player walks to from the menu's match.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts a match with Player.Survival(0) or Player.HideAndSeek, then moves the
    /// player with WalkTo and the host's commands. Waits are in game time, stepped by Engine.
    /// </summary>
    public class LevelPropsTests : GameTest
    {
        [Fact]
        public void TheLiftAndTheElevatorCarryUpWhoWalksOnAndTheCabinsDoorSwitchesItsColliderOff()
        {
            Player.Survival(0);
            Collider cabin = GameObject.Find("Elevator").GetComponent<Collider>();
            Player.WalkTo(GameObject.Find("Elevator/Door").transform, 0.5f);
            // Walking into the cabin's door switches the cabin's collider off; walking on to the
            // lift switches it on again.
            Assert.False(cabin.enabled);
            Player.WalkTo(GameObject.Find("Lift").transform, 1);
            Assert.True(cabin.enabled);

            float top = 0;
            // This records the highest height reached over 8 s of game time, one engine step at a
            // time, rather than the height at a single moment.
            for (float end = Time.time + 8; Time.time < end; Engine.Step()) top = System.Math.Max(top, Player.Me.position.y);
            Assert.InRange(top, 6, 6.5f); // the lift's goal, 6 m up

            Transform elevator = GameObject.Find("Elevate").transform;
            Player.WalkTo(elevator, 1);
            // The rider is parented to the elevator's first child, so it moves with that child.
            Assert.Same(elevator.GetChild(0), Player.Me.parent);
            Run("wait 3.5");
            // The height is checked rounded to whole metres.
            Assert.Equal(8, Player.Me.position.y, 0); // its first tween, 8 m up
        }

        [Fact]
        public void TheTeleportPadMovesTheHiderOnlyOnce()
        {
            Player.HideAndSeek(); // a hider may use the teleport once
            Transform pad = GameObject.Find("Teleport").transform;
            Player.WalkTo(pad, 0.5f);
            Assert.True(Vector3.Distance(GameObject.Find("Teleport/Exit").transform.position, Player.Me.position) < 1);
            // The second walk on to the pad must not teleport: a second later the hider is still
            // within 2 m of it.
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
            // Gravity is 0 while the player is on the ladder and goes back to 20 once the player
            // walks off.
            Assert.Equal(0, Player.Me.GetComponent<CharacterMotorCS>().movement.gravity);

            Animation door = GameObject.Find("HouseDoor/Leaf").GetComponent<Animation>();
            Transform doorway = GameObject.Find("HouseDoor").transform;
            Player.WalkTo(doorway, 0.5f);
            Assert.Equal(20, Player.Me.GetComponent<CharacterMotorCS>().movement.gravity); // off the ladder
            // The Animation's states list the clips played so far, in order: Open as the player
            // reaches the doorway, then Close after the player walks 10 m past it.
            Assert.Equal(new[] { "Open" }, door.Cast<AnimationState>().Select(a => a.clip.name)); // the clips it played
            Player.WalkTo(doorway.position + new Vector3(0, 0, 10), 1);
            Assert.Equal(new[] { "Open", "Close" }, door.Cast<AnimationState>().Select(a => a.clip.name));
        }

        [Fact]
        public void DebugConsoleListsLogsAndFiltersThem()
        {
            Player.Survival(0);
            Debug.Log("first");
            Debug.LogError("second");
            Transform list = GameObject.Find("DebugConsole/Panel/Console/Container").transform;
            // Passing true includes inactive entries, since the console is still closed here. The
            // list taken after filtering leaves inactive entries out, so hidden ones are not
            // counted.
            var shown = list.GetComponentsInChildren<DebugConsoleLog>(true).Select(l => l.fullText).ToList();
            Assert.Contains(shown, t => t.StartsWith("[dbg] first"));
            Assert.Contains(shown, t => t.StartsWith("[dbg] second"));

            Run("click DebugConsole/Toggle"); // opens the console and pauses
            // Opening the console pauses the game (timeScale 0); closing it sets timeScale back to
            // 1.
            Assert.Equal(0, Time.timeScale);
            // This filter hides plain logs and keeps errors.
            Run("click DebugConsole/Panel/btnLog");
            shown = list.GetComponentsInChildren<DebugConsoleLog>().Select(l => l.fullText).ToList();
            Assert.DoesNotContain(shown, t => t.StartsWith("[dbg] first"));
            Assert.Contains(shown, t => t.StartsWith("[dbg] second"));
            Run("click DebugConsole/Toggle");
            Assert.Equal(1, Time.timeScale);
        }
    }
}

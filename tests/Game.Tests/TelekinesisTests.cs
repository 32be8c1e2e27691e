// Telekinesis in a deathmatch: the played character's ability (its prefab's) grabs the crate the player aims at with
// the look pad, holds it at its hold point and throws it; its HUD button waits out the cooldown.
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class TelekinesisTests : GameTest
    {
        [Fact]
        public void ThePlayerGrabsTheAimedCrateWithTheAbilityButtonAndThrowsIt()
        {
            Player.Deathmatch();
            MovableObject crate = (Player.Me.position.z < 0 ? GameObject.Find("Crate1") : GameObject.Find("Crate2")).GetComponent<MovableObject>();
            Transform hold = Player.Me.Find("MOParent");
            const string Button = "DF2Canvas_Game/pnlHud/pnlAbilities/btnAbility1";
            Player.TurnTo(crate.transform.position);

            Run("click " + Button);
            Assert.True(crate.PickedUp);
            Assert.Same(hold, crate.transform.parent);
            Run("wait 2");
            Assert.True(Vector3.Distance(hold.position, crate.transform.position) < 0.1f);

            Run("click " + Button);
            Assert.False(crate.PickedUp);
            Assert.Null(crate.transform.parent);
            Assert.True(Vector3.Angle(Player.Me.forward, crate.GetComponent<Rigidbody>().velocity) < 5);
            Assert.True(crate.GetComponent<Rigidbody>().velocity.magnitude > 30); // 40 at the throw
            Assert.False(GameObject.Find(Button).GetComponent<UnityEngine.UI.Button>().interactable); // the cooldown
            Run("wait 5.5");
            Assert.True(GameObject.Find(Button).GetComponent<UnityEngine.UI.Button>().interactable);
        }
    }
}

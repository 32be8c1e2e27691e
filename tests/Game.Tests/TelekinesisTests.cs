// Telekinesis in a deathmatch (first person) and a team match (third person): the played character's ability (its
// prefab's) grabs the crate the player aims at with the look pad, holds it at its hold point in front of him and throws
// it, and the crate lands; its HUD button waits out the cooldown.
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class TelekinesisTests : GameTest
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ThePlayerGrabsTheAimedCrateWithTheAbilityButtonAndThrowsIt(bool teamMatch)
        {
            if (teamMatch) Player.TeamMatch(); else Player.Deathmatch();
            Assert.Equal(teamMatch, Constants.TPS_CAMERA);
            MovableObject crate = (Player.Me.position.z < 0 ? GameObject.Find("Crate1") : GameObject.Find("Crate2")).GetComponent<MovableObject>();
            Transform hold = Player.Me.GetComponent<GARTETO.Abilities.AbilityTelekinesis>().MOParent.transform;
            Assert.True(Vector3.Dot(Player.Me.forward, hold.position - Player.Me.position) > 1); // in front of him
            Assert.True(hold.position.y > 1);
            const string Button = "DF2Canvas_Game/pnlHud/pnlAbilities/btnAbility1";
            Player.AimAt(crate.transform.position);

            Run("click " + Button);
            Assert.True(crate.PickedUp);
            Assert.Same(hold, crate.transform.parent);
            Run("wait 2");
            Assert.True(Vector3.Distance(hold.position, crate.transform.position) < 0.1f);

            Run("click " + Button);
            Assert.False(crate.PickedUp);
            Assert.Null(crate.transform.parent);
            Assert.True(Vector3.Angle(Player.Me.forward, crate.GetComponent<Rigidbody>().velocity) < 10); // where he looks
            Assert.True(crate.GetComponent<Rigidbody>().velocity.magnitude > 30); // 40 at the throw
            Assert.False(GameObject.Find(Button).GetComponent<UnityEngine.UI.Button>().interactable); // the cooldown
            Run("wait 5.5");
            Assert.Equal(0.5f, crate.transform.position.y, 2); // on the ground
            Assert.True(GameObject.Find(Button).GetComponent<UnityEngine.UI.Button>().interactable);
        }
    }
}

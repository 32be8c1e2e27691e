// Telekinesis in a single-player match: the player's ability grabs the movable object it aims at, holds it at its
// hold point and throws it. The match scene is someone else's row, so the test makes the parts the code finds: the
// GameManager, the player (its connector's camera and hold point are prefab content), the crate and its controller.
using GARTETO.Abilities;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class TelekinesisTests : GameTest
    {
        [Fact]
        public void SinglePlayerGrabsTheAimedCrateAndThrowsIt()
        {
            Constants.TPS_CAMERA = false;
            GameManager game = MatchParts.StartMap();

            GameObject player = new GameObject("Jedi") { tag = "Player" };
            CharConnector connector = player.AddComponent<CharConnector>();
            connector.enabled = false;
            Transform head = new GameObject("Head").transform;
            head.SetParent(player.transform);
            connector.cameraTPS = connector.currentCamera = new GameObject("CameraTPS", typeof(Camera)).GetComponent<Camera>();
            connector.cameraTPS.transform.SetParent(head);
            Transform hold = new GameObject("MOParent").transform;
            hold.SetParent(head);
            hold.localPosition = new Vector3(0, 0, 2);
            game.character = connector;
            AbilityTelekinesis ability = player.AddComponent<AbilityTelekinesis>();

            GameObject crate = new GameObject("Crate", typeof(BoxCollider), typeof(Rigidbody)) { tag = "MovableObject" };
            new GameObject("Mesh", typeof(MeshRenderer), typeof(ParticleSystem)).transform.SetParent(crate.transform);
            crate.transform.position = new Vector3(0, 0, 10);
            MovableObject movable = crate.AddComponent<MovableObject>();
            MovableObjectsController controller = new GameObject("MovableObjects", typeof(NetworkView)).AddComponent<MovableObjectsController>();
            Engine.Step();
            controller.AskServerForMovableObjects();

            ability.UseAbility();
            Assert.True(movable.PickedUp);
            Assert.Same(hold, crate.transform.parent);
            Assert.Equal("Jedi", movable.OwnersViewId);
            Engine.Run(2);
            Assert.True(Vector3.Distance(hold.position, crate.transform.position) < 0.1f);

            ability.UseAbility();
            Assert.False(movable.PickedUp);
            Assert.Null(crate.transform.parent);
            Assert.Equal(hold.forward * 40f, crate.GetComponent<Rigidbody>().velocity);
            Assert.False(ability.Usable);
            Engine.Run(ability.cooldown + 0.5f);
            Assert.True(ability.Usable);
        }
    }
}

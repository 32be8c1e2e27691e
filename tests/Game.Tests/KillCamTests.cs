// The kill cam of a match records the players' poses (the last 300 frames) and replays them. Nothing in the code
// starts it, so the test starts it as a caller would; the match scene's parts are made by the test (MatchParts).
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class KillCamTests : GameTest
    {
        [Fact]
        public void KillCamReplaysTheLastThreeHundredRecordedFrames()
        {
            GameManager game = MatchParts.StartMap();
            GameObject player = new GameObject("Rex") { tag = "Player" };
            game.RefreshPlayersSinglePlayer();
            KillCam killCam = new GameObject("KillCam").AddComponent<KillCam>();
            Engine.Step();

            killCam.StartRecording();
            for (int frame = 0; frame < 310; frame++)
            {
                player.transform.position = new Vector3(frame, 0, 0);
                Engine.Step();
            }
            killCam.StopRecording();
            player.transform.position = new Vector3(-1, 0, 0);

            killCam.PlayRecorded();
            Assert.Equal(new Vector3(10, 0, 0), player.transform.position);
            Engine.Step();
            Assert.Equal(new Vector3(11, 0, 0), player.transform.position);
            for (int frame = 0; frame < 305; frame++) Engine.Step();
            Assert.Equal(new Vector3(309, 0, 0), player.transform.position);
        }
    }
}

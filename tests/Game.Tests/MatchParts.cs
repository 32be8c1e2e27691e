// For the tests of the parts that run inside a match (telekinesis, quick bar, survival, level props): the map
// scene as the host's scene table builds it, single player.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace Game.Tests
{
    static class MatchParts
    {
        /// <summary>From the host's start (the menu) into the first map scene; single player from then on.</summary>
        public static GameManager StartMap()
        {
            Constants.IS_SINGLE_PLAYER = false;
            Engine.LoadSceneNow(0);
            Engine.Step();
            SceneManager.LoadScene(1);
            Engine.Step();
            GameManager game = Object.FindObjectOfType<GameManager>();
            Constants.IS_SINGLE_PLAYER = true;
            return game;
        }
    }
}

// For the tests of the parts that run inside a match (telekinesis, sword, quick bar, survival, level props): the map
// scene's row is filled elsewhere, so these tests make the GameManager the parts look up on an object of their own.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace Game.Tests
{
    static class MatchParts
    {
        /// <summary>From the host's start (the menu) into the first map scene, with a GameManager made there; single
        /// player from then on.</summary>
        public static GameManager StartMap()
        {
            Constants.IS_SINGLE_PLAYER = false;
            Engine.LoadSceneNow(0);
            Engine.Step();
            SceneManager.LoadScene(1);
            Engine.Step();
            GameManager game = new GameObject("GameManager", typeof(NetworkView)).AddComponent<GameManager>();
            Constants.IS_SINGLE_PLAYER = true;
            return game;
        }
    }
}

/*
 * On Start, sets the AmplifyColorEffect LUT on this object to the Resources texture at the current
 * map's ID, or to the first texture when the ID is out of range.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class AmplifyTextureSelector : MonoBehaviour
{
    void Start()
    {
        Texture[] lister = Resources.LoadAll<Texture>("AmplifyLutTextures");
        // Entry index is build index minus one: scene 3 reads MapsForGame[2].
        Map mapa = Helpers.DataCont.allMapsForGame.MapsForGame[SceneManager.GetActiveScene().buildIndex - 1];
        AmplifyColorEffect amplifyColorEffect = this.GetComponent<AmplifyColorEffect>();

        if (lister.Length > mapa.ID)
        {
            amplifyColorEffect.LutTexture = lister[mapa.ID];
        }
        else
        {
            amplifyColorEffect.LutTexture = lister[0];
        }
    }

    
}

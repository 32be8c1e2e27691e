/*
 * Steps a material's main texture backward or forward through an array, wrapping at both ends;
 * counter starts at 0 and indexes the texture shown.
 */
using UnityEngine;

public class brisiMalaGlupaSkripta : MonoBehaviour
{
    public Texture[] nizTextura;
    public Material terenMat;
	private int counter;

    public void LeftTexture()
    {
        if(counter == 0)
        {
            // Going left from the first texture wraps to the last, so with 4 textures index 0
            // becomes 3.
            counter = nizTextura.Length - 1;
        }
        else
        {
            counter--;
        }
        terenMat.mainTexture = nizTextura[counter];
    }

    public void RightTexture()
    {
        if(counter == (nizTextura.Length - 1))
        {
            counter = 0;
        }
        else
        {
            counter++;
        }
        terenMat.mainTexture = nizTextura[counter];
    }
}

/*
 * Shows a health bar by pointing a quad's UVs at one horizontal strip of a 256-pixel texture
 * atlas. Each checkHitP call selects the strip for the current index and steps the index down from
 * 11 toward -1. A coroutine turns the bar toward the main camera every half second. The renderer
 * starts hidden until SetVisible turns it on.
 */
using UnityEngine;
using System.Collections;

public class HealthBarTexture : MonoBehaviour {

    public int index = 11;
    Vector2 texPos1, texPos2, texPos3, texPos4;
    /// <summary>
    /// Reused for every UV update instead of allocating a new array each time.
    /// </summary>
    Vector2[] uv = new Vector2[4];
    int texRes = 256;
    float offset = 2;
    float heightOfOne = 11;
    float widthOfOne = 249;
    float x2;

    Camera cam;
    Mesh mesh;

    // Use this for initialization
    void Start() {
        GetComponent<Renderer>().enabled = false;

        // Right edge of the strip in UV space: (2 + 249) / 256, about 0.98.
        x2 = (offset + widthOfOne) / texRes;

        mesh = gameObject.GetComponent<MeshFilter>().mesh;

        checkHitP();
        StartCoroutine(LookAtCamera());
    }

    public void ResetHealth()
    {
        index = 11;
        GetComponent<Renderer>().enabled = false;

        x2 = (offset + widthOfOne) / texRes;

        mesh = gameObject.GetComponent<MeshFilter>().mesh;

        checkHitP();
    }

    public void checkHitP()
    {
        // Each call uses the current index and then lowers it. Start therefore leaves index at 10,
        // and once it reaches -1 further hits change nothing.
        if (index != -1)
        {
            mesh.uv = SetUV();
            index--;
        }
    }

    Vector2[] SetUV()
    {
        // Each strip is 11 pixels tall with a 2-pixel gap. For index 11 the lower edge is (256 -
        // 143) / 256, about 0.44, and the upper edge is (256 - 132) / 256, about 0.48.
        texPos1.Set(offset / texRes, (texRes - (index * (heightOfOne + offset))) / texRes);
        texPos2.Set(x2, (texRes - (index * (heightOfOne + offset))) / texRes);
        texPos3.Set(offset / texRes, (texRes - (index * offset + (index - 1) * heightOfOne)) / texRes);
        texPos4.Set(x2, (texRes - (index * offset + (index - 1) * heightOfOne)) / texRes);
        uv[0] = texPos1;
        uv[1] = texPos2;
        uv[2] = texPos3;
        uv[3] = texPos4;

        return uv;
    }

    public void SetVisible(bool vis)
    {
        GetComponent<Renderer>().enabled = vis;
    }

    IEnumerator LookAtCamera()
    {
        //po startu prvo saceka jedan frame da se pokupe sve odredjene promenljive(off context exception u kombinaciji sa pool managerom)
        yield return null;

        while (true)
        {
            if (cam != null)
            {
                transform.LookAt(cam.transform.position);
            }
            else
            {
                // Camera.main is looked up again whenever the cached camera is missing, so the bar
                // starts facing a camera within half a second of one appearing.
                cam = Camera.main;
            }
            yield return new WaitForSeconds(.5f);
        }
    }
}

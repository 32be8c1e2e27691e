/*
 * Applies layer and skin changes to a weapon's rendered objects. ChangeSkin skips a null skin or
 * the one already applied, tracked by skinID. It loads the texture from Resources by path, then
 * sets it as the main texture, or for swords as the emission map on materials whose name contains
 * "secivo".
 */
using UnityEngine;

public class WeaponPos : MonoBehaviour {

    public Transform vrh;
    public GameObject[] renderedObjects;
    public Animation animationObj;
    public GameObject[] sparcleEffects;
    int skinID = -1;

    public void ObjectsLayer(int lay) {
        foreach (GameObject go in renderedObjects) {
            go.layer = lay;
        }
    }

    public void ChangeSkin(OneSkin mySkin, bool isSword) {
        if (mySkin != null && skinID != mySkin.id) {
            skinID = mySkin.id;
            if (!isSword) {
                foreach (GameObject go in renderedObjects) {
                    go.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load(mySkin.path, typeof(Texture));
                }
            }
            else {
                for (int ren = 0; ren < renderedObjects.Length; ren++) {
                    // Renderer.materials returns per-renderer copies, so the edited array is
                    // assigned back.
                    Material[] mats = renderedObjects[ren].GetComponent<Renderer>().materials;
                    for (int i = 0; i < mats.Length; i++) {
                        if (mats[i].name.Contains("secivo")) {
                            mats[i].SetTexture("_EmissionMap", (Texture)Resources.Load(mySkin.path, typeof(Texture)));
                        }
                    }
                    renderedObjects[ren].GetComponent<Renderer>().materials = mats;
                }
            }
        }
    }
}

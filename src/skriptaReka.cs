/*
 * Animates a mesh as a water surface. Update raises or lowers vertex heights with sine waves, and
 * LateUpdate scrolls the material's main texture offset. The starting vertex positions are cached
 * on first use, and every frame's displacement is computed from them, so the waves do not add up
 * over time.
 */
using UnityEngine;

public class skriptaReka : MonoBehaviour {
    
    private float skala = 0.01f;
    private float frekvencijaTalasanja = 2.5f;
     
    private bool talasanje = true;
    private bool uprosceno;
    
    public Vector2 uvAnimationRate = new Vector2(0.05f, -0.1f);
    private string textureName = "_MainTex";
    private Vector2 uvOffset = Vector2.zero;
 
    private Vector3[] verteksi;
    private Vector3 vertex = Vector3.zero;
    private int materijal;
    private Renderer myRenderer;
    private float dY;
    private float doprinosX;
    private float doprinosY;

    void Awake() {
        myRenderer = GetComponent<Renderer>();
    }
     
    void Update() {
        if (talasanje) 
        {
            // MeshFilter.mesh returns this object's own mesh instance, so the edits do not change
            // the shared asset.
            Mesh mesh = this.GetComponent<MeshFilter>().mesh;
            
            if(verteksi == null)                    
                verteksi = mesh.vertices;
            
            Vector3[] newVerteksi = new Vector3[verteksi.Length];
     
            // In simplified mode the whole mesh bobs by one offset per frame. Normals are not
            // recalculated then, because a uniform shift leaves them unchanged.
            if (uprosceno)            
                dY = Mathf.Sin(Time.time * frekvencijaTalasanja) * skala;
            
            for (int i = 0; i < newVerteksi.Length; i++)             
            {                 
                vertex = verteksi[i];
                if (!uprosceno) 
                {
                    // Each vertex gets two sine terms, one phased by its x and one by its z, each
                    // with amplitude skala. This limits the height change to 2 × 0.01 = 0.02
                    // units.
                    doprinosX = Mathf.Sin(Time.time * frekvencijaTalasanja + verteksi[i].x) * skala;
                     
                    doprinosY = Mathf.Sin(Time.time * frekvencijaTalasanja + verteksi[i].z) * skala;
                     
                    vertex.y += doprinosX + doprinosY;
                }
                else                 
                    vertex.y += dY;                 
                                
                newVerteksi[i] = vertex;
            }
            
            mesh.vertices = newVerteksi;
            
            if (!uprosceno)
                mesh.RecalculateNormals();

        }         
    }
    
    void LateUpdate() {         
        // With the default rate, the offset reaches (-0.05, 0.1) after one second.
        uvOffset -= (uvAnimationRate * Time.deltaTime);
     
        if (myRenderer.enabled) {
            // Only the material at index materijal gets the offset, and materijal stays 0 here.
            // Nothing is updated while the renderer is disabled.
            myRenderer.materials[materijal].SetTextureOffset(textureName, uvOffset);
        }
    }
}

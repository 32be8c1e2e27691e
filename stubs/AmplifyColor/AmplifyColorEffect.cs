// Stand-in for Amplify Color's camera effect component AmplifyColorEffect (global namespace, as
// CharConnector.cs and AmplifyTextureSelector.cs use it): holds its LUT texture; nothing is
// rendered here. The plug-in's enums are in src/AmplifyColor/EnumTypes.cs.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
    public Texture LutTexture;
}

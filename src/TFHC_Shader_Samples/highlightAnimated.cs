using UnityEngine;

namespace TFHC_Shader_Samples
{
    /// <summary>
    /// The highlight animated.
    /// </summary>
    public class highlightAnimated : MonoBehaviour
    {

        /// <summary>
        /// The mat.
        /// </summary>
        Material mat;

        /// <summary>
        /// The start.
        /// </summary>
        void Start()
        {
            // Reading Renderer.material gives this object its own material copy, so the highlight
            // changes only this object and not others sharing the same material asset.
            mat = GetComponent<Renderer>().material;
        }

        /// <summary>
        /// Ons the mouse enter.
        /// </summary>
        private void OnMouseEnter()
        {
            switchhighlighted(true);
        }

        /// <summary>
        /// Ons the mouse exit.
        /// </summary>
        private void OnMouseExit()
        {
            switchhighlighted(false);
        }

        /// <summary>
        /// Switchhighlighteds the specified highlighted.
        /// </summary>
        /// <param name="highlighted">If set to <c>true</c> highlighted.</param>
        void switchhighlighted(bool highlighted)
        {
            // The shader reads _Highlighted as 1 while the pointer is over the object and 0
            // otherwise.
            mat.SetFloat("_Highlighted", highlighted ? 1f : 0f);
        }
    }
}

using UnityEngine;

// Attach to a windmills parent GameObject
public class Windmill : MonoBehaviour {
    private bool goRight;
    private Transform windKnifes;

    // Use this for initialization
    private void Start() {
        // The first child is taken as the blades; Start throws if this object has no children.
        this.windKnifes = this.transform.GetChild(0).transform;
    }

    // Update is called once per frame
    private void Update() {
        if (this.goRight) {
            this.transform.Rotate(0f, 0f, 5f * Time.deltaTime, Space.World);
            // localRotation.z is a quaternion component, not an angle in degrees, so the limits
            // are compared against that component.
            if (this.transform.localRotation.z > 0.6f) {
                this.goRight = false;
            }
        } else {
            this.transform.Rotate(0f, 0f, -5f * Time.deltaTime, Space.World);
            if (this.transform.localRotation.z < -0.6f) {
                this.goRight = true;
            }
        }

        // The blades spin on their local X axis at 70 degrees per second, separate from the sway.
        this.windKnifes.Rotate(Vector3.right * 70f * Time.deltaTime);
    }


}

using UnityEngine;

public class AmbienceSoundHelper : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

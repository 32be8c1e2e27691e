/*
 * Makes one piece of the multi-piece safe draggable. It starts at a random tilt, rotates with
 * mouse movement while dragged, and on release asks the MultiSafeController above it to check
 * whether every piece is aligned.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SafePartHelper : MonoBehaviour, IDragHandler, IEndDragHandler
{
    private MultiSafeController msCtrl;
    private bool rotate;
    private Vector3 _mouseReference;
    private Vector3 _mouseOffset;
    private Vector3 _rotation;

    // Use this for initialization
    void Start()
    {
        msCtrl = this.GetComponentInParent<MultiSafeController>();
        Quaternion tmp = this.transform.rotation;
        tmp.z = UnityEngine.Random.rotation.z;
        this.transform.rotation = tmp;
    }

    // Update is called once per frame
    void Update()
    {
        if (rotate)
        {
            RotateImage();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The reference is set only on the first drag event. After that, RotateImage moves it each
        // frame, so each frame applies only the new movement.
        if (!rotate)
        {
            _mouseReference = Input.mousePosition;
        }
        rotate = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        rotate = false;
        CheckImageRotation();
    }

    void RotateImage()
    {
        _mouseOffset = (Input.mousePosition - _mouseReference);
        _rotation.z = -(_mouseOffset.x + _mouseOffset.y) * 0.5f;
        this.transform.Rotate(_rotation);
        _mouseReference = Input.mousePosition;
    }

    void CheckImageRotation()
    {
        msCtrl.CheckAllRotations();
    }
}

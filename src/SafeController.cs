/*
 * Runs a safe puzzle in which layered images must be dragged back to the base's rotation, one at a
 * time. Start gathers children named 0, 1, 2 and so on, loads a sprite for each entry in
 * imagesPath from Resources, gives each a random tilt and lets only the first take input. Dragging
 * this object rotates the current image. On release, a match with the target angle passes input to
 * the next image, and after the last one the quest log close button is shown again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;

public class SafeController : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    private GuiQuestLogManager guiQuestManager;

    private List<GameObject> child = new List<GameObject>();
    public string baseImagePath = string.Empty;
    public List<string> imagesPath;
    private int currentImageIndex = -1;
    private int targetRotatition = 0;

    private Transform currentImage;
    private int totalImageCount;
    private bool canRotate;

    private float deltaX;
    private Vector3 lastHitPosition;
    private Vector3 curentPosition;

    private Vector3 _mouseReference;
    private Vector3 _mouseOffset;
    private Vector3 _rotation;
    private float rotationSpeed = 0.5f;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < this.transform.GetChildCount(); i++)
        {
            // A child is kept only if its name equals its own index, so the image children must
            // come first, in order, named 0, 1, 2 and so on.
            if (this.transform.GetChild(i).name == i.ToString())
            {
                GameObject go = this.transform.FindChild(i.ToString()).gameObject;

                if (go != null)
                {
                    child.Add(go);
                }
            }
        }

        totalImageCount = imagesPath.Count();
        SetImagesOnChild();
        SetBaseImage();
        // The target is the negated Rad2Deg-scaled z component of the base rotation, in the same
        // units CheckRotation computes for each image.
        targetRotatition = -(int)(Mathf.Rad2Deg * this.transform.FindChild("base").rotation.z);
        _rotation = Vector3.zero;

        guiQuestManager = this.transform.parent.parent.GetComponent<GuiQuestLogManager>();

        if (guiQuestManager != null)
        {
            guiQuestManager.ShowHideBtnClose(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (canRotate)
        {
            RotateImage();
        }
    }

    void RotateImage()
    {
        _mouseOffset = (Input.mousePosition - _mouseReference);
        // Horizontal and vertical mouse movement are summed, so dragging right or up turns the
        // image clockwise. For example, a move of 4 right and 2 up gives a z of -3 degrees for
        // this frame.
        _rotation.z = -(_mouseOffset.x + _mouseOffset.y) * rotationSpeed;
        currentImage.Rotate(_rotation);
        _mouseReference = Input.mousePosition;
    }
	   
    void SetImagesOnChild()
    {
        for (int i = 0; i < imagesPath.Count; i++)
        {
            Sprite spr = Resources.Load<Sprite>(imagesPath[i]);
            // child[i] assumes there are at least as many indexed children as image paths. A path
            // whose sprite fails to load leaves its child untouched.
            if (spr != null && child.Count != 0 && child != null)
            {
                child[i].GetComponent<UnityEngine.UI.Image>().sprite = spr;

                CanvasGroup cg = child[i].GetComponent<CanvasGroup>();
                if (i == 0)
                {
                    cg.interactable = true;
                    cg.blocksRaycasts = true;
                    currentImage = child[i].transform;
                    currentImageIndex = i;
                }
                else
                {
                    cg.interactable = false;
                    cg.blocksRaycasts = false;
                }

                Quaternion tmp = child[i].transform.rotation;
                // Copies the z component of a random quaternion into the current rotation to give
                // a random starting tilt.
                tmp.z = UnityEngine.Random.rotation.z;
                child[i].transform.rotation = tmp;
            }
        }

        if (child.Count > imagesPath.Count)
        {
            TurnOffOtherImages();
        }
    }

    void TurnOffOtherImages()
    {
        int count = (child.Count - 1) - imagesPath.Count;
        
        for (int i = imagesPath.Count; i < child.Count; i++)
        {
            child[i].SetActive(false);
        }
    }

    void SetBaseImage()
    {
        if (!string.IsNullOrEmpty(baseImagePath))
        {
            Sprite spr = Resources.Load<Sprite>(baseImagePath);
            this.transform.Find("base").GetComponent<UnityEngine.UI.Image>().sprite = spr;
        }
    }
    
    void CheckRotation()
    {
        int rot = (int)(Mathf.Rad2Deg * currentImage.transform.rotation.z);
        // Needs an exact integer match, so the image must be released within the same truncated
        // whole value as the target.
        if (rot == targetRotatition)
        {
            Debug.LogError("Sledeci korak! Treba pustiti neki zvuk");
            CanvasGroup cg = currentImage.GetComponent<CanvasGroup>();
            cg.interactable = false;
            cg.blocksRaycasts = false;

            currentImageIndex++;
            if (currentImageIndex < totalImageCount)
            {
                CanvasGroup cgg = child[currentImageIndex].GetComponent<CanvasGroup>();
                cgg.interactable = true;
                cgg.blocksRaycasts = true;

                currentImage = child[currentImageIndex].transform;
            }
            else
            {
                Debug.LogError("Resio je! Treba prikazati neki panel? mozda pustiti neki zvuk");
                if (guiQuestManager != null)
                {
                    guiQuestManager.ShowHideBtnClose(true);
                }
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        canRotate = true;
        _mouseReference = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        canRotate = false;
        CheckRotation();
    }
}

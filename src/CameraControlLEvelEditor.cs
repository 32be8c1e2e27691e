/*
 * Level-editor version of the drag look control. In test-play mode a drag yaws the shooter and
 * pitches the main camera through the shared ControlY. Otherwise both cached transforms are the
 * editor camera, which gets pitch and yaw together. ShooterAlive picks the transforms and runs at
 * Start and on each shooterCreated event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraControlLEvelEditor : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    GameLevelEditor gManager;
    Transform player;
    Transform camera;
    ControlY conY;
    private bool move = false;
    private float rotationX;

    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;


    RectTransform joystickRect;
    bool dragging;
    Vector2 dragPos;
    Vector2 offsetVector;


    int fingerId = -1;
    private float sensitivityTouch = 0.2f;
    public float Sensitivity
    {
        get { return sensitivityTouch; }
        set { sensitivityTouch = value; }
    }
    void Awake()
    {
        conY = FindObjectOfType(typeof(ControlY)) as ControlY;


    }
    void Start()
    {
        gManager = FindObjectOfType(typeof(GameLevelEditor)) as GameLevelEditor;
        gManager.shooterCreated += ShooterAlive;
        // Called unconditionally so the editor camera is bound even when no shooter exists yet.
        ShooterAlive();

    }

    void ShooterAlive()
    {
        enabled = true;
        if (gManager.testPlayMode)
        {
            player = Helpers.GetShooter().transform;

            camera = gManager.MainCamera.transform;
        }
        else
        {
            player = gManager.GetLevelEditorCamera();
            camera = gManager.GetLevelEditorCamera();
        }

    }
    void OnDisabled()
    {
        gManager.shooterCreated -= ShooterAlive;
    }


    public void OnBeginDrag(PointerEventData eventData)
    {

        dragging = true;
        dragPos = eventData.position;



    }

    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.position != dragPos)
        {
            offsetVector = eventData.position - dragPos;
            dragPos = eventData.position;
            // Same scaling as the game control: at sensitivity 0.2, a 10-pixel drag turns 4
            // degrees.
            rotationX = player.localEulerAngles.y + offsetVector.x * sensitivityTouch * 2;
            conY.RotationY = offsetVector.y * sensitivityTouch * 2;
            if (gManager.testPlayMode)
            {
                player.localEulerAngles = new Vector3(0, rotationX, 0);
                camera.localEulerAngles = new Vector3(-conY.RotationY, 0, 0);
            }
            else
            {
                // Pitch is negated as in play mode, and both angles go onto the one editor camera,
                // with its Z angle reset to 0.
                player.localEulerAngles = new Vector3(-conY.RotationY, rotationX, 0);
            }
        }
        else
        {
            offsetVector = Vector3.zero;

        }


    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragging = false;
    }
    void Update()
    {



    }











}

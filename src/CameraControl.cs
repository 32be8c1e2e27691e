/*
 * Turns drags on a UI panel into first-person look for the shooter. Horizontal movement yaws the
 * shooter's transform, and vertical movement feeds a shared ControlY accumulator that pitches the
 * main camera. The component stays disabled until a shooter exists or GameManager raises
 * shooterCreated; ShooterAlive then caches both transforms. In HnS mode, a touch released inside
 * this panel but outside the joystick panel is passed to GameManager.ShootHnS.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    GameManager gManager;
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


    /// <summary>
    /// Finger recorded by OnPointerDown and reset to -1 once a tap is handled in OnPointerUp.
    /// </summary>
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
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        gManager.shooterCreated += ShooterAlive;


        // Handles a shooter that already exists. Otherwise the component and its Update stay off
        // until shooterCreated calls ShooterAlive.
        if (Helpers.GetShooter() != null)
            ShooterAlive();
        else
            enabled = false;






    }

    void ShooterAlive()
    {
        enabled = true;

        player = Helpers.GetShooter().transform;

        camera = gManager.MainCamera.transform;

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
            // Yaw builds up on the shooter: with Sensitivity 0.2, a 10-pixel move to the right
            // adds 4 degrees.
            rotationX = player.localEulerAngles.y + offsetVector.x * Sensitivity * 2;
            // ControlY adds this delta to its stored pitch and clamps the total to -90..90. The
            // camera gets the negated total as its local X angle.
            conY.RotationY = offsetVector.y * Sensitivity * 2;
            player.localEulerAngles = new Vector3(0, rotationX, 0);
            camera.localEulerAngles = new Vector3(-conY.RotationY, 0, 0);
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
        // Fetched lazily, because Update only runs once the component is enabled and gManager is
        // set.
        if (joystickRect == null)
            joystickRect = gManager.pnlJoystick.transform.GetComponent<RectTransform>();
        if (player == null)
        {
            player = Helpers.GetShooter().transform;
        }




    }


    public void OnPointerUp(PointerEventData eventData)
    {
        if (Constants.GAMEMODE != ModType.HnS) return;
        for (int i = 0; i < Input.touchCount; i++)
        {
            // A touch counts as the tap only if it is inside this panel, outside the joystick
            // panel and at the release position. The first match ends the loop.
            if (RectTransformUtility.RectangleContainsScreenPoint(GetComponent<RectTransform>(), Input.GetTouch(i).position, eventData.pressEventCamera))
            {
                if (!RectTransformUtility.RectangleContainsScreenPoint(joystickRect, Input.GetTouch(i).position, eventData.pressEventCamera))
                {
                    if (Input.GetTouch(i).position == eventData.position)
                    {
                        gManager.ShootHnS(Input.GetTouch(i).position);
                        Debug.LogError("ovo je moj touch inputTOuch: " + Input.GetTouch(i).position + " myTouch " + eventData.position);

                        move = false;

                        fingerId = -1;
                        break;
                    }

                }
            }
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {

        // Every qualifying touch calls OnMouseDownX, so when several qualify the last one's finger
        // id is kept.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Debug.LogError("broj touch count: " + Input.touchCount);
            if (RectTransformUtility.RectangleContainsScreenPoint(GetComponent<RectTransform>(), Input.GetTouch(i).position, eventData.pressEventCamera)
                   && !RectTransformUtility.RectangleContainsScreenPoint(joystickRect, Input.GetTouch(i).position, eventData.pressEventCamera))
            {
                Debug.LogError("evt pointerID" + eventData.pointerId + " tchPos " + Input.GetTouch(i).fingerId);
                OnMouseDownX(Input.GetTouch(i).fingerId);
            }
        }
    }



    public void OnMouseDownX(int fingerID)
    {
        move = true;

        fingerId = fingerID;
        Debug.Log("Setting fingerID to " + fingerId);

    }












}

/*
 * Touch-drag orbit camera for the shooter. Start subscribes to GameManager.shooterCreated and
 * disables itself until a shooter exists; ShooterAlive then caches the player, the character's TPS
 * camera and its field of view, and resets the offsets. Drags turn the player's yaw and pass pitch
 * through ControlY. Update, outside pause and the shop, eases field of view and offsets, and once
 * Focused places the camera from the player position, a pivot offset and a shoulder offset chosen
 * by camAngle. OnGUI draws a centered crosshair while aiming once the pivot has settled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
 
public class ThirdPersonOrbitCam : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IDragHandler, IEndDragHandler{
    public Transform player;
    public Texture2D crosshair;
    private GameManager gManager;
    private ControlY conY;
    private CharacterMotorCS motor;

    private float rotationX = 0.0f;
 
    public enum RotationAxes {MouseXAndY = 0, MouseX = 1, MouseY = 2}
    public RotationAxes axes = RotationAxes.MouseXAndY;
    private RectTransform joystickRect;

    /// <summary>
    /// Degrees per drag pixel before the doubling in OnDrag: a 10 pixel move at 0.2 turns 4
    /// degrees.
    /// </summary>
    private float sensitivityTouch = 0.2f;
    public float Sensitivity { get { return sensitivityTouch; } set { sensitivityTouch = value; } }
    public bool Focused { get; set;}

    public float mouseSensitivity = 0.3f;
    public float horizontalAimingSpeed = 400f;
    public float verticalAimingSpeed = 400f;
    public float maxVerticalAngle = 30f;
    public float minVerticalAngle = -60f;
    public bool IsShooting { get; set;}

    private bool dragging;
    private Vector2 dragPos;
    private Vector2 offsetVector;
    /// <summary>
    /// Applied after the yaw-and-pitch rotation, so x is the shoulder side, y height and z distance
    /// behind the pivot.
    /// </summary>
    private Vector3 defaultCameraOffSet = new Vector3(0.8f, -0.05f, -2f);
    private Vector3 leftCameraOffSet = new Vector3(-1.2f, -0.05f, -2f);
    private Vector3 rightCameraOffSet = new Vector3(1.2f, -0.05f, -2f);
    private Vector3 upCameraOffSet = new Vector3(0.8f, 0.8f, -2f);


    private float smooth = 5f;
    private Transform cam;
    private Vector3 pivotOffset = new Vector3(0.0f, 1f, 0f);
    [HideInInspector]public Camera tpsCamera;

    private Vector3 smoothPivotOffset;
    private Vector3 smoothCamOffset;

    [HideInInspector] public CameraAngle camAngle;
    float defaultFOV ;
    private float shootingFOV = 30;
    void Awake()
    { 
        // Looked up in Awake so it exists before any drag or Update reads RotationY.
        conY = FindObjectOfType(typeof(ControlY)) as ControlY; //little hack to make our ControlY Quaternions Lerp. (unity would put it on watch or something)
        
    }

    void Start()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        gManager.shooterCreated += ShooterAlive;

        if(Helpers.GetShooter() != null){
            ShooterAlive();
        }else{
            this.enabled = false;
        }
        
    }

    void ShooterAlive(){
        this.enabled = true;
        player = Helpers.GetShooter().transform;

        // Needs gManager.character and its TPS camera to exist by the time a shooter is created.
        cam = gManager.character.cameraTPS.transform;
        tpsCamera =  cam.GetComponent<Camera>();
        smoothPivotOffset = pivotOffset;
        smoothCamOffset = defaultCameraOffSet;
        // Captured here, so CameraFOV eases back to whatever the camera had at shooter creation.
        defaultFOV = tpsCamera.fieldOfView;
        IsShooting = false;

        camAngle = CameraAngle.None;
    }
    private void OnDisabled(){
        gManager.shooterCreated -= ShooterAlive;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // OnEndDrag clears only dragging, so Focused stays set after the first drag.
        dragging = Focused = true;
        dragPos = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.position != dragPos)
        {
            offsetVector = eventData.position - dragPos;
            dragPos = eventData.position;

            // Absolute yaw: the player's current yaw plus the scaled horizontal delta.
            rotationX = player.localEulerAngles.y + offsetVector.x * sensitivityTouch * 2;
            conY.RotationY = offsetVector.y * sensitivityTouch * 2;

            player.localEulerAngles = new Vector3(0, rotationX, 0);
            // Negated so an upward drag (positive y) pitches the camera up.
            cam.localEulerAngles = new Vector3(-conY.RotationY, 0, 0);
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
        // Resolved lazily on the first Update.
        if(joystickRect == null){
            joystickRect = gManager.pnlJoystick.transform.GetComponent<RectTransform>();
        }

        if(player==null){
            player  = Helpers.GetShooter().transform;
        }

        if(!Constants.PAUSED && !gManager.inShop){
            // Pitch comes from ControlY and yaw from the last drag; both are rebuilt every frame.
            Quaternion rotation      = Quaternion.Euler(-conY.RotationY, rotationX, 0);
            Quaternion xRotation     = Quaternion.Euler(0, rotationX, 0);

            CameraFOV();
            CameraOffset();


            // Field of view and offsets keep easing while unfocused; only the camera placement
            // waits for Focused.
            if (!Focused) return;
            cam.rotation = rotation;       
            // Example with zero yaw and pitch and settled offsets: player + (0, 1, 0) + (0.8,
            // -0.05, -2) = player + (0.8, 0.95, -2).
            cam.position = player.position + xRotation * smoothPivotOffset + rotation * smoothCamOffset ;
        }

    }

    /// <summary>
    /// Only camAngle is stored; CameraOffset moves toward the matching offset on the next Update.
    /// </summary>
    public void SetCameraAngle(CameraAngle tempCameraAngle){
        camAngle = tempCameraAngle;
        switch(camAngle){
            case CameraAngle.None:
                break;
            case CameraAngle.Left:
                break;
            case CameraAngle.Right:
                break;
            case CameraAngle.Up:
                break;
        }
    }

    void CameraFOV(){
        if(IsShooting){
            if(tpsCamera.fieldOfView!=shootingFOV){
                // Eases toward 30 at factor smooth times deltaTime, about 0.08 per frame at 60
                // fps.
                tpsCamera.fieldOfView = Mathf.Lerp(tpsCamera.fieldOfView, shootingFOV, smooth * Time.deltaTime);
            }
        }else{
            if(tpsCamera.fieldOfView!=defaultFOV){
                tpsCamera.fieldOfView = Mathf.Lerp(tpsCamera.fieldOfView, defaultFOV, smooth * Time.deltaTime);
            }
        }
    }

    void CameraOffset(){
        // Eases the pivot back toward pivotOffset, which ShooterAlive also copies in, so it stays
        // settled unless changed.
        smoothPivotOffset = Vector3.Lerp(smoothPivotOffset, pivotOffset, smooth * Time.deltaTime);

        switch(camAngle){
            case CameraAngle.None:
            if(smoothCamOffset != defaultCameraOffSet){
                smoothCamOffset = Vector3.Lerp(smoothCamOffset, defaultCameraOffSet, smooth * Time.deltaTime);
            }
            break;
            case CameraAngle.Left:
            if(smoothCamOffset != leftCameraOffSet){
                smoothCamOffset = Vector3.Lerp(smoothCamOffset, leftCameraOffSet, smooth * Time.deltaTime);
            }
            break;
            case CameraAngle.Right:
            if(smoothCamOffset != rightCameraOffSet){
                smoothCamOffset = Vector3.Lerp(smoothCamOffset, rightCameraOffSet, smooth * Time.deltaTime);
            }
            break;
            case CameraAngle.Up:
            if(smoothCamOffset != upCameraOffSet){
                smoothCamOffset = Vector3.Lerp(smoothCamOffset, upCameraOffSet, smooth * Time.deltaTime);
            }
            break;
            // Any other CameraAngle value falls back to the default shoulder offset.
            default:
            if(smoothCamOffset != defaultCameraOffSet){
                smoothCamOffset = Vector3.Lerp(smoothCamOffset, defaultCameraOffSet, smooth * Time.deltaTime);
            }
            break;
        }
    }


    void OnGUI()
    {
        float distanceOffsetVector = Mathf.Abs((pivotOffset - smoothPivotOffset).magnitude);
        // The crosshair waits until the pivot is within 0.05 of its target.
        if(Constants.IS_AIMING && distanceOffsetVector < 0.05f){
            // Centers the texture: on a 1920 by 1080 screen a 64 pixel crosshair starts at (928,
            // 508).
            GUI.DrawTexture(new Rect(Screen.width/2 - crosshair.width*0.5f, Screen.height/2 - crosshair.height*0.5f, crosshair.width, crosshair.height), crosshair); 
        }
    }
     
}

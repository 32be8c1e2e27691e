/*
 * Third-person follow camera that keeps itself and a look target out of walls. Awake places the
 * target at a fixed local offset, parents the camera to it and measures their distance. Each
 * physics step computes desired camera and target positions, then casts short rays from the target
 * to the right, backward and forward. When a ray hits within its allowed length, OffsetPosition
 * replaces one axis with a point pushed out from the hit. Both transforms then ease toward their
 * destinations.
 */
using UnityEngine;

public class SmoothCameraWithBumper : MonoBehaviour {
	public Transform target;
	[SerializeField]private float distance = 3f;
	[SerializeField]private float height = 1f;
	[SerializeField]private float damping = 5f;

	[SerializeField]private float targetCheckDistance = 0.5f;
	[SerializeField]private float sidewaysDistance = 1f;

	private float distanceFromTargetToCamera;
	private Camera cam;
    private Transform player;
	private Vector3 initialTargetPosition;
	void Awake () {
		
		target.transform.localPosition = new Vector3(0.85f,0.4f,0.75f);

		cam = GetComponent<Camera>();
		cam.transform.parent = target;

		initialTargetPosition = target.transform.localPosition;
		player = Helpers.GetShooter().transform;

		// Measured after parenting; it becomes the length of the backward ray guarding the camera.
		distanceFromTargetToCamera = Vector3.Distance(target.position, this.transform.position);
	}


	void FixedUpdate () {

		//when character strafe, a raycast is send from player position to right or left position
		//if any object blocks the ray, camera's x-direction is adjusted 
		Vector3 cameraDestination = target.TransformPoint(0,height,-distance);

        // Requires the target to have a parent, since rest positions are resolved in the parent's
        // space.
        Vector3 targetDestination = target.parent.TransformPoint(initialTargetPosition);
        RaycastHit hit;
		Vector3 backword = target.transform.TransformDirection(-1 * Vector3.forward);
		Vector3 forward = target.transform.TransformDirection (Vector3.forward);
		Vector3 right = target.transform.TransformDirection (Vector3.right);
		
		// Only the x of the pushed point is used, so a wall on the right shifts the camera along
		// world x only.
		if (Physics.Raycast (target.TransformPoint(Vector3.zero), right, out hit, sidewaysDistance)) {
			cameraDestination.x = OffsetPosition(target, hit, sidewaysDistance, Vector3.zero, cameraDestination).x;
		} else {
			cameraDestination.x = target.TransformPoint(0,height,-distance).x;
		}

		if (Physics.Raycast(target.TransformPoint(Vector3.zero),backword , out hit, distanceFromTargetToCamera)) {
			cameraDestination.z = OffsetPosition(target, hit, distanceFromTargetToCamera, Vector3.zero, cameraDestination).z;
		} else {
			cameraDestination.z = target.TransformPoint(0,height,-distance).z;
		}
		
		if(Physics.Raycast(target.TransformPoint(Vector3.zero),forward , out hit, targetCheckDistance)){
			targetDestination.z = OffsetPosition(target, hit, targetCheckDistance, Vector3.zero, targetDestination).z;
		}else{
			targetDestination.z = target.parent.TransformPoint(initialTargetPosition).z;
		}

		if(Physics.Raycast(target.TransformPoint(Vector3.zero),right , out hit, targetCheckDistance)){
			targetDestination.x= OffsetPosition(target, hit, targetCheckDistance, Vector3.zero, targetDestination).x;
		}else{
			targetDestination.x = target.parent.TransformPoint(initialTargetPosition).x;
		}
		// Inside FixedUpdate, Time.deltaTime is the fixed step; with 0.02 and damping 5 each step
		// closes 10% of the remaining gap.
		target.position = Vector3.Lerp(target.position,targetDestination, Time.deltaTime * damping);
		
		this.transform.position =  Vector3.Lerp(this.transform.position, cameraDestination, Time.deltaTime * damping);	
	}
	
	//this method is used to push camera or target to it's desired position when player is too close to the wall
	Vector3 OffsetPosition(Transform objectToMove ,RaycastHit targetHit, float distanceAllowed, Vector3 offsetVector, Vector3 initialPositionVector) {
		float movingAway = Vector3.Distance(targetHit.point, objectToMove.TransformPoint(offsetVector));

		// Example: allowed 0.5 and the hit 0.3 from the target origin gives a point 0.49 from the
		// hit, moved from the hit toward the origin.
		if(movingAway < distanceAllowed){

			Vector3 direction = (objectToMove.TransformPoint(offsetVector) - targetHit.point).normalized;
			Vector3 newTa = targetHit.point + direction * (distanceAllowed - 0.01f);
			
			// Editor-only aid: draws the push in the Scene view for 10 seconds.
			Debug.DrawLine(objectToMove.TransformPoint(offsetVector), newTa, Color.red, 10f, false);
			
			return newTa;
		}else{
			// Returns the caller's position unchanged, so the axis it copies keeps its unpushed
			// value.
			return initialPositionVector;
		}
		
	}
}

/*
 * Drives Animator inverse kinematics according to typeOfControl, which IKPickUpItem and other
 * callers set from outside. FixedUpdate eases the private hand weights, and OnAnimatorIK applies
 * them each IK pass. None zeroes all goals. Stairs plants one foot on a stair marker. PickUp aims
 * the right hand and head at pickUpObject. Ladders sets nothing in either method.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]

public class IKControl : MonoBehaviour
{
    public enum TypesOfControl
    {
        None,
        Stairs,
        Ladders,
        PickUp,
        
    }

    public TypesOfControl typeOfControl;
    protected Animator animator;

    public Transform RightHand;
    public Transform LeftHand;

    public Transform RightLeg;
    public Transform LeftLeg;

    public Transform stairsObjectLeftLeg;
    public Transform stairsObjectRightLeg;

    /// <summary>
    /// These weights stay between 0 and 1. They are eased only in FixedUpdate and read in
    /// OnAnimatorIK.
    /// </summary>
    private float leftHandWeight;
    private float rightHandWeight;

    public Transform pickUpObject;

    /// <summary>
    /// Defaults to 0, so PickUp without a target eases the right hand fully off.
    /// </summary>
    private float minWeight;
    private float maxWeight = 1;

    /// <summary>
    /// Chooses which foot Stairs plants. PickUp forces it to false.
    /// </summary>
    public bool LeftSide;

	void Start ()
    {
        animator = GetComponent<Animator>();
    }
	
	void FixedUpdate()
	{
	    switch (typeOfControl)
	    {
	        case TypesOfControl.None:
	            break;
	        case TypesOfControl.Stairs:
                // Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s t is 0.04.
                // From 0, the weight reaches about 0.04 after one step and about 0.33 after ten (1
                // - 0.96^10). Stairs never eases the weights down, so they keep their value when
                // the mode changes.
                leftHandWeight = Mathf.Lerp(leftHandWeight, maxWeight, 2 * Time.deltaTime);
                rightHandWeight = Mathf.Lerp(rightHandWeight, maxWeight, 2 * Time.deltaTime);
               
	            break;
            case TypesOfControl.Ladders:

                break;
            case TypesOfControl.PickUp:
                if (pickUpObject)
                {
                    rightHandWeight = Mathf.Lerp(rightHandWeight, maxWeight, 2 * Time.deltaTime);
                }
                else
                {
                    // The factor is doubled, so release runs twice as fast as grabbing: 8% of the
                    // remaining gap per 0.02 s step.
                    rightHandWeight = Mathf.Lerp(rightHandWeight, minWeight, 4 * Time.deltaTime);
                }
                break;
            
	    }
      
	}

    private void OnAnimatorIK()
    {
        switch (typeOfControl)
        {
            case TypesOfControl.None:
                
                // Each IK pass in None writes zero weights explicitly, since FixedUpdate never
                // lowers them in this mode.
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);

                animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0);

                animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 0);
                animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 0);

                animator.SetLookAtWeight(0);

                break;
            case TypesOfControl.Stairs:
                
                    // Both leg transforms must be assigned even though only one foot is placed.
                    if (RightLeg && LeftLeg)
                    {

                        if (stairsObjectLeftLeg && LeftSide)
                        {



                            // The feet reuse the hand weights, which FixedUpdate eases up
                            // while Stairs is active.
                            animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, leftHandWeight);

                            // X comes from the character's own leg, and Y and Z come from the
                            // stair marker. The foot keeps its sideways place but snaps to the
                            // step's height and depth.
                            animator.SetIKPosition(AvatarIKGoal.LeftFoot,
                                new Vector3(LeftLeg.position.x,stairsObjectLeftLeg.position.y,stairsObjectLeftLeg.position.z));
                        }

                        else if(stairsObjectRightLeg && !LeftSide)
                        {

                            

                            // The right foot borrows rightHandWeight, which Stairs eases toward 1
                            // in FixedUpdate.
                            animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, rightHandWeight);

                            animator.SetIKPosition(AvatarIKGoal.RightFoot,
                                new Vector3(RightLeg.position.x,stairsObjectRightLeg.position.y,stairsObjectRightLeg.position.z));
                        }
                    }
                break;
            case TypesOfControl.Ladders:
            
                break;

            
            case TypesOfControl.PickUp:
                if (pickUpObject)
                {
                    // Resetting LeftSide makes a later Stairs mode plant the right foot.
                    LeftSide = false;

                    // Head look-at shares the hand weight, so gaze and reach fade in together.
                    animator.SetLookAtWeight(rightHandWeight);
                    animator.SetLookAtPosition(pickUpObject.position);

                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, rightHandWeight);
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, rightHandWeight);

                    animator.SetIKPosition(AvatarIKGoal.RightHand, pickUpObject.position);
                    animator.SetIKRotation(AvatarIKGoal.RightHand, pickUpObject.rotation);

                }
                break;
        }
       
      
    }
    
    
}

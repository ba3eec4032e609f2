/*
 * Drives Animator inverse kinematics. While ikActive is set, the character looks at lookObj and
 * its hands are pinned to rightHandObj and leftHandObj. When ikActive is cleared, every IK weight
 * drops to zero so the animation plays unaltered.
 */
using UnityEngine;

public class SteacherWithHelper : MonoBehaviour
{
    protected Animator animator;
    public bool ikActive = false;
    public Transform rightHandObj = null;
    public Transform leftHandObj = null;
    public Transform lookObj = null;

	// Start is called before the first frame update
	void Start()
    {
        animator = GetComponent<Animator>();
	}

	/// <summary>
	/// Unity calls this during the IK pass, which needs IK Pass enabled on the Animator layer; the
	/// animator check skips the work when no Animator was found.
	/// </summary>
	void OnAnimatorIK()
    {
        if (animator)
        {
            if (ikActive)
            {

				if (lookObj != null)
				{
					animator.SetLookAtWeight(1);
					animator.SetLookAtPosition(lookObj.position);
				}

                // Set both hand target positions and rotations, if both have been assigned
                if (rightHandObj != null && leftHandObj != null)
                {
                    // Hands are driven only when both targets are set; a weight of 1 makes each
                    // hand fully match its target's position and rotation.
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);

                    animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                    animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);


                    animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
                    animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);

                    animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandObj.position);
                    animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandObj.rotation);

				}

			}
            else
            {

                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);

                animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0);
                animator.SetLookAtWeight(0f);
            }
        }
    }
}

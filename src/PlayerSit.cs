/*
 * While a sit state runs, this animator state behaviour pins the character each frame to the
 * chair's first child, 0.3 lower and 0.5 back along z. If the chair's local yaw is 90° or more,
 * the character takes that yaw. Otherwise it faces world forward and moves 1 unit further along z.
 */
using UnityEngine;

public class PlayerSit : StateMachineBehaviour
{
    public GameObject Chair;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Chair != null)
        {
            animator.gameObject.transform.position = Chair.transform.GetChild(0).transform.position  +new Vector3(0,0,0);
        }
   }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Chair != null)
        {
            animator.gameObject.transform.position = Chair.transform.GetChild(0).transform.position + new Vector3(0, -0.3f, -0.5f);
            if (Chair.transform.localEulerAngles.y >= 90)
            {
                animator.gameObject.transform.rotation = Quaternion.Euler(0, Chair.transform.localEulerAngles.y, 0);
            }
            else
            {
                animator.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                // In this branch the net z offset from the seat point is +0.5 (−0.5 above plus 1).
                animator.transform.position += new Vector3(0, 0, 1);
            }
        }
    }
}

/*
 * On entering the state, moves the character 0.1 up and 0.5 toward z = 0 (down along z when z is
 * positive, up otherwise) and records that spot. Every update then puts the character back there,
 * overriding any movement during the state.
 */
using UnityEngine;

public class SitBack : StateMachineBehaviour
{
    Vector3 position;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       if (animator.gameObject.transform.position.z>0)
        {
            animator.gameObject.transform.position -= new Vector3(0, -0.1f, 0.5f);
        }
       else
        {
            animator.gameObject.transform.position += new Vector3(0, 0.1f, 0.5f);
        }
        position = animator.transform.position;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        animator.gameObject.transform.position = position;
    }

}

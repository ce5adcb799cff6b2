/*
 * When the stand-up state exits, this behaviour halves the character's yaw and uses the halved
 * angle to pick a side. At 90° or more the character faces +90 and moves 0.7 down and 3 back along
 * z; otherwise it faces −90 and moves 0.7 down and 3 forward. Finally it sets the bot's animSpeed
 * to zero.
 */
using UnityEngine;

public class PlayerStandUp : StateMachineBehaviour {

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
        animator.gameObject.transform.position += new Vector3(0, 0, 0);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        //update the rotation 
        animator.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, animator.gameObject.transform.localEulerAngles.y/2, 0));
        // Example: a yaw of 200° becomes 100°, which takes this branch; a yaw of 120° becomes 60°,
        // which takes the else branch.
        if (animator.gameObject.transform.localEulerAngles.y >= 90)
        {
            animator.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
            animator.gameObject.transform.position -= new Vector3(0, 0.7f, 3);
        }
        else
        {
            animator.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
            animator.gameObject.transform.position -= new Vector3(0, 0.7f, -3);
        }
        animator.GetComponent<BotControlScript>().animSpeed = 0;
    }
}

/*
 * While this state runs, the animator's playback is frozen at speed 0 and the character turns each
 * frame toward the direction of the on-screen stick. On exit the animator speed is set back to 1.
 */
using UnityEngine;

public class WalkBack : StateMachineBehaviour
{

    public float Speed;
    float angle;

    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 0;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        float x = CnControls.CnInputManager.GetAxis("Horizontal");
        float y = CnControls.CnInputManager.GetAxis("Vertical");

        // Atan2(x, y) measures from the vertical axis, so stick up gives 0°, right gives 90° and
        // down gives 180°; with the stick released both axes are 0 and the angle is 0.
        angle = Mathf.Atan2(x, y) * Mathf.Rad2Deg;

        //Player Rotation left Right
        Quaternion _endRotation = Quaternion.Euler(new Vector3(animator.gameObject.transform.localEulerAngles.x, angle, animator.gameObject.transform.localEulerAngles.z));
        // Lerping by Time.deltaTime * Speed eases into the turn: a larger Speed turns faster, and
        // a Speed of 0 leaves the rotation unchanged.
        animator.gameObject.transform.rotation = Quaternion.Lerp(animator.gameObject.transform.rotation, _endRotation, Time.deltaTime * Speed);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 1;
    }
}

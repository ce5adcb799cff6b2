/*
 * Drives one runner's Animator each frame from whatever steers it. The local runner follows the
 * joystick axes, and an offline enemy follows its speed and direction fields. A remote online
 * runner is left to other code. A reserved runner is held sitting until SitOff.
 */
using UnityEngine;

public class BotControlScript : MonoBehaviour
{
    public PlayerType playerType;
    public float speed;
    public float direction;
    public float animSpeed;
    public bool isReserved;
    public bool isGameStart;
    public string participantId;

    void Update()
    {
        // Before the game starts, the animator is left untouched, including its speed.
        if (!isGameStart)
            return;
        Animator anim = GetComponent<Animator>();
        anim.speed = animSpeed;
        // Seated runners are checked first, so a local runner in a chair ignores the stick.
        if (isReserved)
        {
            anim.SetFloat("Speed", 0);
            anim.SetFloat("Direction", 0);
            anim.SetBool("Sit", true);
        }
        else if (IsLocal())
        {
            anim.SetFloat("Speed", CnControls.CnInputManager.GetAxis("Vertical"));
            anim.SetFloat("Direction", CnControls.CnInputManager.GetAxis("Horizontal"));
        }
        else if (playerType == PlayerType.Enemy)
        {
            anim.SetFloat("Speed", speed);
            anim.SetFloat("Direction", direction);
        }
        // Remote online runners are driven by PlayerData.
    }

    // The runner this device steers: by participant online, by type offline.
    public bool IsLocal()
    {
        GameController gc = GameController.instance;
        // Online, this matches participantId against GameController.myParticipantId; offline, any
        // runner of type Player counts.
        return gc.isMultiplayerReady ? participantId == gc.myParticipantId : playerType == PlayerType.Player;
    }

    public void SetPlayerTrigger(int n)
    {
        // Any nonzero value fires Idle; zero does nothing.
        if (n != 0)
            GetComponent<Animator>().SetTrigger("Idle");
    }

    public void SitOff()
    {
        GetComponent<Animator>().SetBool("Sit", false);
        isReserved = false;
    }
}

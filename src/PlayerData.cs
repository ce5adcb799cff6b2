/*
 * Mirrors a networked player. Remote updates set a target pose and animator values, and Update
 * moves toward that pose over 0.16 s. For the local participant in a multiplayer match, Update
 * also sends its animator values and pose through GPGS every 0.15 s when they differ from the last
 * ones received. Animator state hashes stop parameters from being overwritten while the avatar is
 * in, or heading into, the locomotion, sit or idle states.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    Animator anim;

    Vector3 _startPos;
    Vector3 _destinationPos;

    Quaternion _startRot;
    Quaternion _destinationRot;

    float _lastUpdateTime;
    /// <summary>
    /// This is the length of one interpolation in seconds: Update reaches the destination once this
    /// much time has passed since the last SetPlayerInformation.
    /// </summary>
    float _timePerUpdate = 0.16f;

    public string participantId;
    static int idleState = Animator.StringToHash("Base Layer.Idle");
    static int locoState = Animator.StringToHash("Base Layer.Locomotion");
    static int jumpSit = Animator.StringToHash("Base Layer.Jump&Sit");

    float _nextBroadcastTime;

    bool isSetPlayer;

    float _speed;
    float _direction;
    bool _sit;
    bool _wave;

    void Start()
    {
        _startPos = this.transform.position;
        _startRot = this.transform.rotation;
        anim = gameObject.GetComponent<Animator>();
    }


    //Set Player Position and Rotation
    public void SetPlayerInformation(float posX, float posY, float posZ, float rotX, float rotY, float rotZ)
    {
        // Starting from the current transform, not the old destination, keeps motion smooth when
        // an update arrives part-way through a move.
        _startPos = this.transform.position;
        _startRot = this.transform.rotation;

        _destinationPos = new Vector3(posX, posY, posZ);
        _destinationRot = Quaternion.Euler(rotX, rotY, rotZ);
        _lastUpdateTime = Time.time;
        isSetPlayer = true;
    }

    //Set Player Action
    public void SetAnimator(float a_speed,float a_direction,bool a_sit,bool a_wave,int a_trigger)
    {
        // These values are kept so Update can compare them with the live animator and decide
        // whether to send.
        _speed = a_speed;
        _direction = a_direction;
        _sit = a_sit;
        _wave = a_wave;

       // During a transition the next state is checked, otherwise the current one, so speed and
       // direction are only written when the avatar is not in or entering locomotion.
       if (anim.IsInTransition(0))
        {
            if (anim.GetNextAnimatorStateInfo(0).fullPathHash != locoState)
            {
                anim.SetFloat("Speed", a_speed);// Set Speed
                anim.SetFloat("Direction", a_direction);// Set Direction    
            }
        }
        else
        {
            if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != locoState)
            {
                anim.SetFloat("Speed", a_speed);// Set Speed
                anim.SetFloat("Direction", a_direction);// Set Direction    
            }
        }

        // Do actions if in multiplayer
        if (GameController.instance.isMultiplayerReady)
        {
            if (anim.IsInTransition(0))
            {
                if (anim.GetNextAnimatorStateInfo(0).fullPathHash != jumpSit)
                {
                    // Only true values are applied, so a false sit or wave never clears the
                    // animator's bool here.
                    if (a_sit == true)
                    {
                        anim.SetBool("Sit", a_sit);// Set Sit
                    }
                    if (a_wave == true)
                    {
                        anim.SetBool("Wave", a_wave);// Set Wave
                    }
                }
            }
            else
            {
                if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != jumpSit)
                {
                    if (a_sit == true)
                    {
                        anim.SetBool("Sit", a_sit);// Set Sit
                    }
                    if (a_wave == true)
                    {
                        anim.SetBool("Wave", a_wave);// Set Wave
                    }
                }
            }
        }

        if (GameController.instance.isMultiplayerReady)
        {
            if (anim.IsInTransition(0))
            {
                // A non-zero trigger fires Idle unless the avatar is already in, or entering, the
                // idle state.
                if (anim.GetNextAnimatorStateInfo(0).fullPathHash != idleState && a_trigger != 0)
                {
                    anim.SetTrigger("Idle");// Set Trigger
                }        
            }
            else
            {
                if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != idleState && a_trigger != 0)
                {
                    anim.SetTrigger("Idle");// Set Trigger
                }
            }
        }
    }

    void Update()
    {
        // Do the player move
        if (isSetPlayer)
        {
            // Example: 0.08 s after an update, pct is 0.5, so the avatar is halfway; after 0.16 s
            // pct is above 1 and the else branch snaps it to the destination.
            float pct = (Time.time - _lastUpdateTime) / _timePerUpdate;
            if (pct <= 1)
            {
                this.transform.position = Vector3.Lerp(_startPos, _destinationPos, pct);
                this.transform.rotation = Quaternion.Slerp(_startRot, _destinationRot, pct);
            }
            else
            {
                this.transform.position = _destinationPos;
                this.transform.rotation = _destinationRot;
            }

            // _startPos and _destinationPos change only in SetPlayerInformation, so interpolation
            // keeps running until an update arrives whose destination equals the current position.
            if (_startPos == _destinationPos)
			{
				isSetPlayer = false;
			}            
        }

        // Update our position to out Participant
        if (Time.time > _nextBroadcastTime && GameController.instance.isMultiplayerReady && GameController.instance.myParticipantId == participantId)
        {
            // Animator values are sent, with trigger 0, only when they differ from the values last
            // received through SetAnimator.
            if (anim.GetFloat("Speed") != _speed || anim.GetFloat("Direction") != _direction || anim.GetBool("Sit") != _sit || anim.GetBool("Wave") != _wave)
            {
                GPGS.instance.SendAnimatorData(anim.GetFloat("Speed"),anim.GetFloat("Direction"),anim.GetBool("Sit"),anim.GetBool("Wave"),0);
            }

            // The pose is sent only when it differs from the last received destination.
            if (transform.position != _destinationPos || transform.rotation != _destinationRot)
            {
                GPGS.instance.SendMyUpdate(transform.position.x, transform.position.y, transform.position.z, transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z);
            }
            // Sending is limited to once every 0.15 s, slightly more often than the 0.16 s
            // interpolation on the receiving side.
            _nextBroadcastTime = Time.time + 0.15f;
        }
    }
}

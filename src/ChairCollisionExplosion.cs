using UnityEngine;

/// <summary>
/// Punishes a player staying under a chair: blinks their mesh, shows a countdown from 2 s, and ends
/// the game past 5 s.
/// </summary>
public class ChairCollisionExplosion : MonoBehaviour {

	private float  timer;
	private Color _colorOrigional;
	string participantId;

	SkinnedMeshRenderer skin;

	void OnCollisionEnter(Collision other){
		if (other.gameObject.CompareTag ("Player")) {
			// The skinned mesh is expected as the fourth child of the player.
			skin = other.gameObject.transform.GetChild (3).GetComponent<SkinnedMeshRenderer> ();
			_colorOrigional = skin.material.color;
			timer = 0;
			participantId = other.gameObject.GetComponent<BotControlScript> ().participantId;
			Blink (5, 0.1f);  //when collison with chair, start blink
		}
	}

	void OnCollisionStay(Collision other){
		if (other.gameObject.CompareTag ("Player")) {
			//start timer after some time that player under Chair
			timer+= Time.deltaTime;
			// Rounded up, so the countdown text first appears after a little over one second.
			int i = Mathf.CeilToInt (timer);
			if (i >= 2) {//show time 
				UIManager.instance.MoveInSecondsText (i);
			}
			if (timer > 5f)//when time out 5 sec, emd game
			{
				if (GameController.instance.isMultiplayerReady)
				{
					timer = 0;
					if (GameController.instance.myParticipantId == participantId)
					{
						GameController.instance.EndMultiPlayerGame(participantId);//send message for end game
						UIManager.instance.onGameOver("You", "Foul");
					}
					else
					{
						GameController.instance.EndMultiPlayerGame(participantId);
					}
				}
				else
				{	
					// Reset before reporting so the offline penalty fires once per 5 s of contact.
					timer = 0;
					Off_GameController.Instance.OnChairCollisionExplosion(other.gameObject.name,other.gameObject);
					CancelInvoke("BlinkInvoke");//cancel the blink when game end

				}
			}

		}


	}

	void OnCollisionExit(Collision other){
		//if player  stay under the chair
		if (other.gameObject.CompareTag ("Player") && timer < 5f) {
			//cancel move text;
			if (UIManager.instance.MoveText != null) 
			{
				UIManager.instance.MoveText.gameObject.SetActive(false);
			}
			//cancel blinking
			CancelInvoke("BlinkInvoke");
			skin = other.gameObject.transform.GetChild (3).GetComponent<SkinnedMeshRenderer> ();
			skin.material.color = _colorOrigional;
			timer = 0;
			participantId=null;
		}
	}
	float _stopBlink;		// How many times will we blink before stopping
	bool _isRandomColor;	// Are we just changing color (or are we RETURNING to ORIGINAL)
	float _blinkCounter;	// Counts how many times we have done this!

	// BLINK 
	void Blink( int times, float speed)
	{
		// Cancels every pending invoke on this component, not just the blink.
		CancelInvoke();			// first cancel all outstanding invokes
		_blinkCounter = 0;		// start counting afresh
		_isRandomColor = true;	// Set random color..
		_stopBlink = times;		// How many times will we blink..
		InvokeRepeating("BlinkInvoke", speed, speed); 
	}

	void BlinkInvoke()
	{
		if (_blinkCounter < _stopBlink) 
		{				// Are we there yet?
			// Random colours only while this chair's box collider is enabled; otherwise the
			// original colour returns and blinking stops.
			if (_isRandomColor && GetComponent<BoxCollider> ().enabled) 
			{		// Are we doing random colors?  
				skin.material.color = new Color(Random.Range(0,255) / 255f,Random.Range(0,255) / 255f,Random.Range(0,255) / 255f,1);

			} else
			{							// Oh!  Just do the original color..
				CancelInvoke ();		// First cancel the invoke!
				skin.material.color=_colorOrigional;
			}
			// Counts in steps of 0.1, so a limit of 5 allows 50 ticks; at 0.1 s each that is about
			// 5 s of blinking.
			_blinkCounter += 0.1f;		// register that we have done this blink..
		} else 
		{								// We hit our limit..
			CancelInvoke ();			// Cancel the invokes..
			skin.material.color=_colorOrigional;
			_blinkCounter = 0;			// Clear the blink counter
			_isRandomColor = false;		// Make sure random color is OFF

		}
	}
}

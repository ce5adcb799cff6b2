/*
 * Holds the object at zero scale whenever it is enabled or disabled, and on enable hands it to
 * UIManager to animate in.
 */
using UnityEngine;

public class Buttonanimation : MonoBehaviour {

	void OnEnable()
	{
		this.transform.localScale=new Vector3(0,0,0);
		UIManager.ButtonAnimation (this.gameObject);
	}
	void OnDisable()
	{
		this.transform.localScale=new Vector3(0,0,0);
	}
}

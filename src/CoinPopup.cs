/*
 * Each enable starts the popup at zero scale and grows it elastically to full size over half a
 * second; disabling sets it back to zero.
 */
using UnityEngine;

public class CoinPopup : MonoBehaviour {

	void OnEnable () {
		transform.localScale=new Vector3(0,0,0);
		SetAnimation ();
	}
	void OnDisable()
	{
		transform.localScale=new Vector3(0,0,0);
	}	
	void SetAnimation()
	{
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 1, "y", 1, "z", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
	}
}

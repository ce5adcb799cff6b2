/*
 * Sets the animator's JumpDown flag while this object overlaps a collider whose GameObject is
 * named JumpTrigger, and clears it on exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimTriggers : MonoBehaviour {

	private Animator animator;

	void Start () 
	{
		animator = gameObject.GetComponent<Animator>();

	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name == "JumpTrigger") {
			animator.SetBool ("JumpDown",true);
		}
	}
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.name == "JumpTrigger") {
			animator.SetBool ("JumpDown",false);
		}
	}
}

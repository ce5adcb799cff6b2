using UnityEngine;

/// <summary>
/// Floating "+N XP" label that keeps turning toward the main camera.
/// </summary>
public class LevelIndicator : MonoBehaviour 
{
	public void SetText (int number) 
	{
		gameObject.GetComponent<TextMesh> ().text = "+" + number.ToString() + " XP";
	}
		
	// Update is called once per frame
	void Update () 
	{	
	 	transform.LookAt(Camera.main.transform);          
    }
}

/*
 * Button handlers for the quit prompt: yes quits the application, no hides the panel, and a third
 * opens a store page.
 */
using UnityEngine;

public class ExitPanel : MonoBehaviour {

	public void OnYesButtonClicked()
	{
		Application.Quit ();
	}
	public void OnNoButtonClicked()
	{
		this.gameObject.SetActive (false);
	}
	public void OnSuperFlatHeroClicked()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.ixnenor.superflat.hero");
	}
}

/*
 * Accept and decline handlers for one invitation row. The list that builds the rows fills in
 * invitationId, and while it is null both buttons do nothing; otherwise the id goes to GPGS.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

public class InvitationButtons : MonoBehaviour {
	public string invitationId;
	
	public void OnAcceptButtonClicked()
	{
		if (invitationId != null) {
			Debug.Log ("Invitation accepted...");
			GPGS.instance.AcceptInvitation (invitationId);
		}
	}

	public void OnDeclineButtonsClicked()
	{
		if (invitationId != null) {
			Debug.Log ("Invitation Declined...");
			GPGS.instance.DeclineInvitation (invitationId);
		}
	}
}

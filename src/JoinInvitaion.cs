/*
 * Keeps a scrolling list of invitation rows in step with GPGS's pending invitations. Each frame
 * Update takes GPGS's invitation list and image table, and rebuilds every row when their count
 * differs from the number of rows shown. Each row gets the inviter's picture, name and the
 * invitation id for its accept and decline buttons. Disabling the panel or running out of
 * invitations destroys the rows, and the back key returns to the group-play panel.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

public class JoinInvitaion : MonoBehaviour {
	public RectTransform content;
	public GameObject InvitationPrefab;

	private List<GameObject> invitationObjects=new List<GameObject>();
	/// <summary>
	/// Running offset below YPos for the next row; it drops by 300 per row and goes back to 0 after
	/// each rebuild.
	/// </summary>
	private float Yoffset;
	private float YPos = -120;

	private Invitation inv;
	private List<Invitation> allInvitation = new List<Invitation>();
	private Dictionary<string, Texture2D> allImages = new Dictionary<string,Texture2D>();

	/// <summary>
	/// Destroys any old rows before it builds new ones, so the rows never repeat. Rows stack down
	/// from the top centre of content: the first at -120, the second at -420, the third at -720.
	/// </summary>
	private void CreateInvitationList()
	{
		foreach (var old in invitationObjects)
			Destroy (old);
		invitationObjects.Clear ();

		for (int i = 0; i < allInvitation.Count; i++) {
			Debug.Log ("Invitation Created");
			GameObject invitation = Instantiate (InvitationPrefab,Vector3.zero,Quaternion.identity);
			invitation.name = allInvitation [i].InvitationId;
			invitationObjects.Add (invitation);

			RectTransform invRect = invitation.GetComponent<RectTransform> ();
			invRect.SetParent (content.transform, false);

			invRect.anchorMin = new Vector2 (0.5f, 1);
			invRect.anchorMax = new Vector2 (0.5f, 1);
			invRect.pivot = new Vector2 (0.5f, 0.5f);
            invRect.anchoredPosition = new Vector2(0f, YPos + Yoffset);
			Yoffset -= 300;
			invRect.localScale = new Vector3 (1, 1, 1);


			Debug.Log ("Trying to set Texture " + allImages.Count);
			// The image table needs an entry for every invitation id, because the indexer throws
			// on a missing key.
			Texture2D image =  allImages[allInvitation[i].InvitationId];
			Rect texRect = new Rect(0, 0, image.width, image.height);
			invitation.transform.GetChild(0).GetComponent<Image> ().sprite = Sprite.Create(image, texRect, new Vector2(0.5f, 0.5f));
			Debug.Log("Texture set");
			
			invitation.transform.GetChild (1).GetComponent<Text> ().text = allInvitation [i].Inviter.Player.userName;

			// The third and fourth children are the accept and decline buttons, and both carry the
			// same invitation id.
			invitation.transform.GetChild (2).GetComponent<InvitationButtons>().invitationId=allInvitation[i].InvitationId;
			invitation.transform.GetChild (3).GetComponent<InvitationButtons>().invitationId=allInvitation[i].InvitationId;

			// From the third row on, each row adds 300 to the content height so the scroll view
			// can reach it.
			if (invitationObjects.Count > 2) {
				content.sizeDelta = new Vector2 (content.sizeDelta.x, content.rect.height + 300);
			}

		}
		Yoffset = 0;
	}

	void Update()
	{
		allInvitation = GPGS.instance.allInvitation;
		allImages = GPGS.instance.allImage;


		if (allInvitation.Count == 0) {
			DestroyInvitations ();
		}
		// Only the count is compared, so a swap of invitations that keeps the count the same
		// leaves the rows as they are.
		if (allInvitation.Count != invitationObjects.Count) {
			Debug.Log ("Invitation is going to be Create....");
			CreateInvitationList ();
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			this.gameObject.SetActive (false);
			UIManager.instance.GrpPlayPanel.SetActive (true);
		}
	}
	void OnDisable()
	{
		DestroyInvitations ();
	}

	/// <summary>
	/// Does nothing while no rows exist; otherwise it destroys the rows and empties the local
	/// invitation list and image table.
	/// </summary>
	private void DestroyInvitations()
	{
		if (invitationObjects.Count > 0) {
			foreach (var go in invitationObjects)
				Destroy (go);
			invitationObjects.Clear ();
			allInvitation.Clear ();
			allImages.Clear ();
		}
	}
}

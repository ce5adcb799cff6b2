/*
 * Stretches the sprite to exactly cover the main orthographic camera's view, without keeping its
 * aspect. Scale is reset to 1, then x and y are set on their own to view size divided by sprite
 * size.
 */
using UnityEngine;

public class BGFitter : MonoBehaviour {

	public void SetBG () {
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		if (sr == null) return;

		transform.localScale = new Vector3(1f,1f,1f);

		float width = sr.sprite.bounds.size.x;
		float height = sr.sprite.bounds.size.y;

		float worldScreenHeight = Camera.main.orthographicSize * 2f;
		// View width is view height times the screen aspect; e.g. orthographicSize 5 gives height
		// 10, and at 1920x1080 the width is about 17.78.
		float worldScreenWidth = worldScreenHeight/Screen.height*Screen.width;

		Vector3 xWidth = transform.localScale;
		xWidth.x = worldScreenWidth / width;
		transform.localScale = xWidth;

		Vector3 xHeight = transform.localScale;
		xHeight.y = worldScreenHeight / height;
		transform.localScale = xHeight;
	}
}

/*
 * Shows the flag sprite Flags/<index> and stretches its width to the given image ratio.
 */
using UnityEngine;

public class FlagSetter : MonoBehaviour
{
    public void SetFlag(int index, int width, int height)
    {
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + index);
        // Width follows height: a 3-by-2 image with y scale 1 gives x 1.5, and a non-positive size
        // gives a square.
        float aspect = width > 0 && height > 0 ? (float)width / height : 1f;
        Vector3 scale = transform.localScale;
        scale.x = scale.y * aspect;
        transform.localScale = scale;
    }
}

/*
 * Keeps the camera at a fixed offset from GameController's myPlayer. SetToPosition stops following
 * and frames the whole track; CameraZoomIn resumes following.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Vector3 offset = new Vector3(0, 10, -10);
    bool follow = true;

    void Update()
    {
        if (follow && GameController.instance != null && GameController.instance.myPlayer != null)
            transform.position = GameController.instance.myPlayer.position + offset;
    }

    // Overview of the whole track while the round is settled.
    public void SetToPosition()
    {
        follow = false;
        Vector3 centre = Vector3.zero;
        var points = TrackController.instance.points;
        foreach (TrackPoints p in points)
            centre += p.transform.position;
        // An empty track leaves the centre at the origin instead of dividing by zero.
        if (points.Count > 0)
            centre = centre / points.Count;
        transform.position = centre + offset;
        GetComponent<Camera>().orthographicSize = 8;
    }

    public void CameraZoomIn()
    {
        // 5 is the size the scene's camera is built with.
        GetComponent<Camera>().orthographicSize = 5;
        follow = true;
    }
}

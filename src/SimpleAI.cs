/*
 * Turns a runner toward the track points in sequence while isMove is set. It sets only rotation,
 * never position.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimpleAI : MonoBehaviour
{
    public bool isMove;
    public GameObject player;
    public string playerToFollow;
    public int Pointnumber;
    int target = -1;

    void Update()
    {
        if (!isMove || TrackController.instance == null)
            return;
        List<TrackPoints> points = TrackController.instance.points;
        if (points.Count == 0)
            return;
        // Wraps back to the first point after the last.
        if (Pointnumber >= points.Count)
            Pointnumber = 0;
        // The target object is refreshed only when the point number changes or no target is held.
        if (player == null || Pointnumber != target)
        {
            target = Pointnumber;
            player = points[Pointnumber].gameObject;
        }
        Vector3 d = player.transform.position - transform.position;
        d.y = 0;
        // Standing on the target point (e.g. placed there for a new round): head for the next one.
        if (d.magnitude < 0.3f)
        {
            // The next point comes from the reached point's own pointNumber, not from Pointnumber.
            Pointnumber = player.GetComponent<TrackPoints>().pointNumber + 1;
            return;
        }
        // Yaw comes from the flat offset: d = (1, 0, 1) gives 45 degrees.
        transform.rotation = Quaternion.Euler(0, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
    }
}

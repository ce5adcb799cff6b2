/*
 * Lays out a circular track of trigger points, with chairs on the chords between them, and runs
 * timed rounds over it. InitTrack replaces any earlier track. SetTrackOn starts the background
 * music and a coroutine that, 3 to 8 seconds later, stops the music and enables the chairs'
 * colliders. SetTrackOff cancels the round, stops the music and disables them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrackController : MonoBehaviour
{
    public static TrackController instance;
    public List<TrackPoints> points = new List<TrackPoints>();
    public List<GameObject> chairs = new List<GameObject>();
    public GameObject currentTrack;
    public GameObject CombineTrack;
    /// <summary>
    /// The running round's enumerator, kept so StopCoroutine can end that same round; null when no
    /// round is timing.
    /// </summary>
    IEnumerator round;

    void Awake()
    {
        instance = this;
    }

    // trackId + 2 points on a circle and trackId + 1 chairs, one on each chord but the last.
    public void InitTrack(string theme, int trackId)
    {
        Destroy(currentTrack);
        Destroy(CombineTrack);
        points.Clear();
        chairs.Clear();
        // Example: trackId 1 gives n = 3 points 120 degrees apart on a radius of 4.5, the first at
        // (0, 0, 4.5) and the next towards +x.
        int n = trackId + 2;
        float radius = 1.5f * n;
        currentTrack = new GameObject(theme + "Track");
        CombineTrack = new GameObject("CombineTrack");
        Vector3[] pos = new Vector3[n];
        for (int i = 0; i < n; i++)
        {
            float a = 2f * Mathf.PI * i / n;
            pos[i] = new Vector3(Mathf.Sin(a) * radius, 0, Mathf.Cos(a) * radius);
        }
        for (int i = 0; i < n; i++)
        {
            GameObject p = Part("Point" + i, currentTrack.transform, pos[i], pos[(i + 1) % n] - pos[i]);
            Box(p, new Vector3(1.5f, 1.5f, 1.5f), true);
            TrackPoints tp = p.AddComponent<TrackPoints>();
            tp.pointNumber = i;
            tp.speed = 1;
            tp.direction = 0;
            points.Add(tp);
        }
        for (int i = 0; i < n - 1; i++)
        {
            Vector3 d = pos[i + 1] - pos[i];
            Vector3 mid = (pos[i] + pos[i + 1]) * 0.5f;
            // A quarter turn of the chord direction gives a unit vector pointing away from the
            // circle's centre, which puts Under 2.5 units outside the chord.
            Vector3 outward = new Vector3(-d.z, 0, d.x).normalized;
            GameObject chair = Part("Chair", CombineTrack.transform, mid, d);
            Box(chair, new Vector3(1.5f, 2f, 1f), true).enabled = false;
            chair.AddComponent<Chair>();
            Part("Seat", chair.transform, mid + new Vector3(0, 0.5f, 0), d);
            GameObject under = Part("Under", chair.transform, mid + outward * 2.5f, d);
            Box(under, new Vector3(1f, 1f, 1f), false);
            under.AddComponent<ChairCollisionExplosion>();
            chairs.Add(chair);
        }
    }

    GameObject Part(string name, Transform parent, Vector3 position, Vector3 facing)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = position;
        // Yaw from Atan2(x, z) turns the object's forward axis along facing.
        go.transform.rotation = Quaternion.Euler(0, Mathf.Atan2(facing.x, facing.z) * Mathf.Rad2Deg, 0);
        return go;
    }

    BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Stops any round still timing so only one timer runs; it leaves the chairs' colliders as the
    /// last round left them.
    /// </summary>
    public void SetTrackOn()
    {
        if (round != null)
            StopCoroutine(round);
        GameController.instance.bgMusic.Play();
        round = MusicRound();
        StartCoroutine(round);
    }

    public void SetTrackOff()
    {
        if (round != null)
            StopCoroutine(round);
        round = null;
        GameController.instance.bgMusic.Stop();
        SetChairs(false);
    }

    IEnumerator MusicRound()
    {
        yield return new WaitForSeconds(Random.Range(3f, 8f));
        GameController.instance.bgMusic.Stop();
        SetChairs(true);
        round = null;
    }

    /// <summary>
    /// Toggles only each chair's own BoxCollider, not the one on the Under child, and skips chairs
    /// already destroyed.
    /// </summary>
    void SetChairs(bool on)
    {
        foreach (GameObject chair in chairs)
        {
            if (chair != null)
                chair.GetComponent<BoxCollider>().enabled = on;
        }
    }
}

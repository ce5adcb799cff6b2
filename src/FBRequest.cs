/*
 * Sends a Facebook game request asking friends to play, and logs whether it was sent.
 */
using UnityEngine;
using Facebook.Unity;

public static class FBRequest {

    public static void RequestFriend()
    {
        FB.AppRequest("Come and play Musical Chairs with me!", null, null, null, null, "", "Musical Chairs", result => {
            Debug.Log(result.Error == null ? "Friend request sent" : "Friend request failed: " + result.Error);
        });
    }
}

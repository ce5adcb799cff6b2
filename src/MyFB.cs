/*
 * Logs in to Facebook. FBInit initializes the SDK first when needed and logs in from its callback,
 * asking for profile, email and friends read permissions. The result is only logged.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class MyFB : MonoBehaviour {
    public static MyFB instance;

    void Awake() { instance = this; }

    public void FBInit()
    {
        if (!FB.IsInitialized)
            FB.Init(LogIn);
        else
            LogIn();
    }

    void LogIn()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, OnLogIn);
    }

    void OnLogIn(ILoginResult result)
    {
        Debug.Log(result.Error == null ? "Facebook logged in" : "Facebook login failed: " + result.Error);
    }
}

using UnityEngine;

/// <summary>
/// The game's bridge to its Android activity, made on first use. CallAndroid calls the method of
/// that name on the current activity.
/// </summary>
public class CallAndroidUtil
{
    private static CallAndroidUtil instance;

    public static CallAndroidUtil GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new CallAndroidUtil();
            }
            return instance;
        }
    }

    public void CallAndroid(string methodName)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call(methodName);
    }
}

using UnityEngine;
using Parse;

/**
 * @brief Push通知受信
 */
public class ParsePushReceiver : MonoBehaviour
{
	void Awake()
	{
		// The Android helper is told about each push as well, so the native side of Parse also
		// handles the notification.
		ParsePush.ParsePushNotificationReceived += (object sender, ParsePushNotificationEventArgs args) => {
			/// we want to make sure the native code was run as well, so we'll call the helper method and tell it
			/// to run its received logic.
			AndroidJavaClass helper = new AndroidJavaClass("com.parse.ParsePushUnityHelper");
			AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			// The native helper needs the current Unity activity as its context.
			AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
			
			helper.CallStatic("handleParsePushNotificationReceived", activity, args.StringPayload);
			activity.Dispose();
			player.Dispose();
			helper.Dispose();
		};
	}

	// Update is called once per frame
	void Update()
	{
	}
}

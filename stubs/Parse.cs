// Stand-in for the Parse push SDK: no push service here; the host raises a notification with
// ParsePush.Receive (the Player's `push` command).
using System;

namespace Parse
{
	public class ParsePushNotificationEventArgs : EventArgs
	{
		public string StringPayload { get; private set; }
		public ParsePushNotificationEventArgs(string payload) { StringPayload = payload; }
	}

	public static class ParsePush
	{
		public static event EventHandler<ParsePushNotificationEventArgs> ParsePushNotificationReceived;

		/// <summary>Host: a notification arrives.</summary>
		public static void Receive(string payload)
		{
			ParsePushNotificationReceived?.Invoke(null, new ParsePushNotificationEventArgs(payload));
		}
	}
}

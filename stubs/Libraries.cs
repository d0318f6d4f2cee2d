// Stand-ins for the outside libraries: 2D Toolkit's text mesh and sprite collection, and Prime31's
// analytics (prints each event), billing (does nothing: no purchase is ever made) and native alert
// (prints its title, message and buttons).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
}

public class tk2dSpriteCollectionData : MonoBehaviour { }

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey, bool enableCrashReporting) { Host.Output("analytics: session started"); }

		public static void logEvent(string eventName) { Host.Output("analytics: " + eventName); }
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey) { }
	}

	public static class EtceteraAndroid
	{
		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			Host.Output("alert: " + title + " | " + message + " | [" + positiveButton + "] [" + negativeButton + "]");
		}
	}
}

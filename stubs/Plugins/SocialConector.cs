// Stand-in for the device's share sheet plugin: logs what would be shared.
using UnityEngine;

public static class SocialConector
{
	public enum ServiceType { Twitter }

	public static void PostMessage(ServiceType type, string message, string url)
	{
		Debug.Log("[SocialConector] " + type + ": " + message + " " + url);
	}
}

// Stand-in for the Facebook posting plugin (a sign-in service): logs the post and answers
// BR_FBResult(true) to the callback object.
using UnityEngine;

public class FBPostPlugin : MonoBehaviour
{
	public void BR_FacebookPost_(string message, string url, GameObject callbackObject)
	{
		Debug.Log("[FBPostPlugin] post: " + message + " " + url);
		callbackObject.SendMessage("BR_FBResult", true);
	}
}

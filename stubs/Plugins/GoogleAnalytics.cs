// Stand-in for the Google Analytics plugin (an analytics service): logs the screens it is told of.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void LogScreen(string title) { Debug.Log("[GoogleAnalytics] screen: " + title); }
}

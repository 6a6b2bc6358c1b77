// Stand-in for the GameFeat and nend ad SDKs (an ad service): logs what the ad service would show.
using Enum;
using UnityEngine;

public class GameFeatObserver
{
	public void activateGf() { Debug.Log("[GameFeatObserver] activate"); }
	public void loadGF() { Debug.Log("[GameFeatObserver] more games"); }
	public void loadPoupGF() { Debug.Log("[GameFeatObserver] popup"); }
	public void loadIcon(Vector3 position, NendIconID id) { Debug.Log("[GameFeatObserver] icon ad " + id + " at " + position); }
	public void removeIconAd() { Debug.Log("[GameFeatObserver] icon ad removed"); }
	public void ShowScoreBoard(string id) { Debug.Log("[GameFeatObserver] leaderboard " + id); }
}

// Stand-in for nend's ad maker; the scripts only name the type.
public class NendMake { }

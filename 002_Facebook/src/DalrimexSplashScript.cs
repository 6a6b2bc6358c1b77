/*
 * Creates a GameFeatObserver and calls activateGf, waits three seconds, then stops the handheld
 * activity indicator and loads the ProjectSplash scene.
 */
using UnityEngine; 
using System.Collections;

public class DalrimexSplashScript : MonoBehaviour{
    
    
    private SocialPlugin _gameCenter;
    private GameFeatObserver _gameFeat;
	IEnumerator Start(){
		
        _gameFeat = new GameFeatObserver();
        _gameFeat.activateGf();
        
		yield return new WaitForSeconds(3.0f);
        
		Handheld.StopActivityIndicator();
		Application.LoadLevel("ProjectSplash");
	}
    
	// Update is called once per frame
	void Update () {
		
	}
}

/*
 * Finds or creates the Audio-tagged object and starts BGM track 1, then logs the screen. On any
 * press it plays sound effect 12, shows the activity indicator and loads Menu.
 */
using UnityEngine;

public class TitleScript : MonoBehaviour {

	public GameObject audioPre;
	public GameObject audioObject;
	
	// Use this for initialization
	void Start () {
		
		audioObject = GameObject.FindWithTag("Audio");
		if( audioObject == null ){
			audioObject = Instantiate(audioPre) as GameObject;
		}
		audioObject.SendMessage ("BGMPlay",1);
		
		if( GoogleAnalytics.instance ){
			GoogleAnalytics.instance.LogScreen("Title");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( Input.GetMouseButtonDown(0) ){
			audioObject.SendMessage("SEPlay",12);
			Handheld.StartActivityIndicator();
			Application.LoadLevel("Menu");
		    
		}
	}
}

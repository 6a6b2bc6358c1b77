using UnityEngine;

public class TopScript : MonoBehaviour {

	bool tapFlag;
	public GameObject audioObj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			// Any release of a tap anywhere on screen leaves this screen.
			if (Input.GetMouseButtonUp (0)){
			Handheld.StartActivityIndicator();
			audioObj.SendMessage("SEPlay",4);		
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("Title");	
		}
	}
}

using UnityEngine;

public class IconScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		IconRotation();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void	IconRotation(){
		// oncomplete calls this method again, so the icon keeps spinning 10 units every 11
		// seconds.
		iTween.RotateBy( gameObject, iTween.Hash("y",10,"time",11f,"easetype",iTween.EaseType.linear,"oncomplete","IconRotation") );
	}	
}

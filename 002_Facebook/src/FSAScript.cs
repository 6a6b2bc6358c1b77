using UnityEngine;
using System.Collections;

public class FSAScript : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(3.5f);
		
        Handheld.StopActivityIndicator();
        Application.LoadLevel(2);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

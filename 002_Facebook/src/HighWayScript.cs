/*
 * Answers the Explosion message by hiding part 7, showing parts 0 to 6 and the bomb, and playing a
 * sound through the Audio-tagged object.
 */
using UnityEngine;

public class HighWayScript : MonoBehaviour {
		
		public GameObject[] highwayParts;
		public GameObject Bomb;
		
	    void Start () {
	    }
	
	
	    void Update () {
	    }
		void Explosion () {
				Debug.Log("HighwayExplosion");
				highwayParts[7].renderer.enabled = false;


				for(int i = 0; i < 7; i++){
						highwayParts[i].SetActive(true);
				}
				Bomb.SetActive(true);
				GameObject.FindWithTag("Audio").SendMessage("SEPlay",10);
		}
	}

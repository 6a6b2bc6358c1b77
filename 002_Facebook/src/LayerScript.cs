/*
 * Scrolls this object left at 0.4 units per second. Once x drops below -0.8, it jumps back to x
 * 13.6.
 */
using UnityEngine;

public class LayerScript : MonoBehaviour {
	private float speed = 0.4f; 

	void Update () {
		transform.Translate(Time.deltaTime* -speed, 0, 0);
        if( transform.position.x < -0.8f ){
			Vector3 currentPos = this.transform.position;
			transform.position = new Vector3( 13.6f,currentPos.y,currentPos.z);
		}
	}
}

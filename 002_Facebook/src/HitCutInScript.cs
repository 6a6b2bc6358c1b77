/*
 * Plays this object's default animation from a coroutine, then ends.
 */
using UnityEngine;
using System.Collections;

public class HitCutInScript : MonoBehaviour {

	IEnumerator HitCutInAnimation() {
		animation.Play ();
	
		yield return new WaitForSeconds (0);
	}
}

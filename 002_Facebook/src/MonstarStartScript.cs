/*
 * Moves a monster 100 units left when it starts. By default it does this with a tilting two-step
 * walk coroutine; when moveMotionFlag is set, it uses a one-second iTween MoveBy instead.
 */
using UnityEngine;
using System.Collections;

public class MonstarStartScript : MonoBehaviour {
	
	public bool moveMotionFlag;
	
    void Start () {
			if(moveMotionFlag == false){
					StartCoroutine("MonstarWalk");
			}else{
					gameObject.transform.rotation = Quaternion.identity;
					iTween.MoveBy (gameObject, iTween.Hash ("x", -100, "time", 1));
			}
    }

    void Update () {
	
    }
	
	IEnumerator MonstarWalk () {
			int i = 1;
			// The loop runs for i = 1 and 2. Each pass tilts ±20° on z and moves 50 units left, so
			// the walk totals 100 units over 0.8 seconds.
			while(i <3){
					gameObject.transform.Rotate(new Vector3(0,0,20));
					yield return new WaitForSeconds(0.1f); 
					gameObject.transform.Translate(new Vector3(-25,0,0));
					yield return new WaitForSeconds(0.1f);
					gameObject.transform.Rotate(new Vector3(0,0,-20));
					yield return new WaitForSeconds(0.1f); 
					gameObject.transform.Translate(new Vector3(-25,0,0));
					yield return new WaitForSeconds(0.1f);
					i++;
			}
			
			// This tests the quaternion's z component, not an angle. Any leftover tilt is cleared
			// back to identity.
			if(gameObject.transform.rotation.z != 0){
					gameObject.transform.rotation = Quaternion.identity;
			}
	}
	
}

using UnityEngine;

/// <summary>
/// Distance check.
/// 
/// 概要: ボスと自機の距離を測り、ログに出力している
/// </summary>
public class DistanceCheck : MonoBehaviour {

	//自機を指定
	public GameObject target;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		//ボスと自機の距離を算出し、変数に代入している
		int distance = (int)Vector3.Distance(transform.position, target.transform.position);

		// Logs every frame; throws if target is unassigned.
		Debug.Log ("distance : " + distance);

		//一定の範囲に自機が入ったらログを出す
		if(distance < 48){
			// Distance is truncated to int first, so 47.9 counts as 47 and is inside the 48 range.
			Debug.Log ("inDis : " + distance);
		}
	}
}

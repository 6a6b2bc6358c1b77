using UnityEngine;

/// <summary>
/// BG move script.
/// 
/// 概要: 背景、中ビル、前ビルに取り付け、背景を移動していることで背景のアニメーションを再現している
/// </summary>
public class BGMoveScript : MonoBehaviour {

	//背景を生成する数
	public int bgCount;
	//メインカメラをスクリプト内に反映
	public Camera maincam;
	
	// Use this for initialization
	void Start () {

		//メインカメラを変数に代入
		if(!maincam){
			// Needs a camera tagged MainCamera that carries BackGroundScript.
			maincam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		}
		//背景を生成している数を変数に代入
		bgCount = maincam.GetComponent<BackGroundScript>().CreateCount;
	}
	
	// Update is called once per frame
	void Update () {

	}

	//当たり判定
	void OnTriggerEnter(Collider collider){
		// When a tile leaves through this trigger, it is jumped forward by the full row length.
		// With scale 20 and 3 tiles, x moves by 60, behind the last tile.
		Vector3 pos = collider.transform.position;

		//背景を移動
		collider.transform.position = new Vector3(pos.x + collider.transform.localScale.x * bgCount, pos.y, pos.z);

	}
}

using UnityEngine;

/// <summary>
/// Beam script.
/// 
/// 概要: 機関砲発射からの当たり判定やデジゲージの数のUI管理している
/// </summary>
public class BeamScript : MonoBehaviour {
	//暫定的に出現した数
	public int count;
	//暫定的に生成した時の数のUIをインスペクタで指定
	public GameObject KillCounter;
	//暫定的に生成した音楽ゲームオブジェクトをインスペクタで指定
	public GameObject audioObj;

	//飛んで行くフラグ
	public bool colliderFlag = true;

	// Use this for initialization
	void Start () {
		// Two lookups by the same tag in a row give the same result; OnTriggerEnter tries the
		// lookup again.
		audioObj = GameObject.FindWithTag ("Audio");
		if (!audioObj) {
			audioObj = GameObject.FindWithTag ("Audio");
		}
	}

	//当たり判定
	void OnTriggerEnter(Collider collider){

		//もし飛んで行くフラグがfalseだったら
		if (!colliderFlag) {
			//止める
			iTween.Stop (this.gameObject.transform.parent.gameObject);
		} else {
			//暫定的に出現した数を加算
			count++;

			//暫定的に生成した音楽ゲームオブジェクトを取得
			if (!audioObj) {
				audioObj = GameObject.FindWithTag ("Audio");
			}

			//Auidoスクリプトの11番のSE（効果音）を鳴らす
			audioObj.SendMessage ("SEPlay", 11);
		}
		//デジゲージの数を合わせる
		CountSet ();
	}

	/// <summary>
	/// デジゲージの数を合わせる
	/// </summary>
	void CountSet(){
		//当たりが起こったらその回数を通知
		KillCounter.GetComponent<TextMesh> ().text = count.ToString ();
	}

	/// <summary>
	/// 初期設定する
	/// </summary>
	void InitBeam(){
		//当たり判定フラグを戻す
		colliderFlag = true;
		//暫定的に起こった回数を初期化
		count = 0;
		//AlphaScriptを有効にする
		this.gameObject.GetComponent<AlphaScript> ().enabled = true;
		//デジゲージの数を合わせる
		CountSet ();
	}
	


}

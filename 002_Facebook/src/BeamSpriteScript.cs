using UnityEngine;
using System.Collections;


/// <summary>
/// Beam sprite script.
/// 
/// 概要: 機関砲攻撃時のスプライトアニメーションを実装している
/// </summary>
public class BeamSpriteScript : MonoBehaviour {
	//Vector値の配列
	public Vector2[] offset;
	//速度
	public float offsetSpeed = 0.1f;

	// Use this for initialization
	void Start () {
		//8つの容量で配列生成
		offset = new Vector2[8];
		//各配列にベクトル値（スプライト画像格納場所）入力
		offset[0] = new Vector2 (0.0f, 0.75f);
		// Two columns, four rows, each frame a quarter tall, read left to right from the top.
		offset[1] = new Vector2 (0.5f, 0.75f);
		offset[2] = new Vector2 (0.0f, 0.5f);
		offset[3] = new Vector2 (0.5f, 0.5f);
		offset[4] = new Vector2 (0.0f, 0.25f);
		offset[5] = new Vector2 (0.5f, 0.25f);
		offset[6] = new Vector2 (0.0f, 0.0f);
		offset[7] = new Vector2 (0.5f, 0.0f);

		//サブルーチン呼び出し
		StartCoroutine ("AnimationLoop");
	}

	/// <summary>
	/// アニメーションをループさせる
	/// </summary>
	public IEnumerator AnimationLoop(){
		// Each pass takes 8 × offsetSpeed seconds, 0.8 s at 0.1, then starts a fresh copy of
		// itself.
		for (int i = 0; i < offset.Length; i++) {
			//テクスチャのオフセットを設定
			this.renderer.material.mainTextureOffset = offset [i];

			//一定時間待ってcontinue
			yield return new WaitForSeconds (offsetSpeed);
		}
		//サブルーチン呼び出し
		StartCoroutine ("AnimationLoop");
	}


	/// <summary>
	/// アニメーションのコマ送りをやる
	/// </summary>
	public IEnumerator StepAnimation(){

		//現在のサブルーチンを削除
		StopCoroutine ("AnimationLoop");
		
		// Slow stepping at 1.2 s a frame, 9.6 s in all, before the normal loop starts again.
		for (int i = 0; i < offset.Length; i++) {
			//テクスチャのオフセットを設定
			this.renderer.material.mainTextureOffset = offset [i];

			//一定時間待ってcontinue
			yield return new WaitForSeconds (1.2f);
		}

		//サブルーチン呼び出し
		StartCoroutine ("AnimationLoop");
	
		//現在のサブルーチンを削除
		StopCoroutine ("StepAnimation");
	
	}
}

/*
 * Plays a 16-frame explosion flipbook once by stepping this object's main texture offset through a
 * four-by-four set of positions, one frame every offsetSpeed seconds. The coroutine stops on the
 * last frame and does not loop, so with the default 0.1 seconds the whole run takes about 1.6
 * seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Cutin explosion script.
/// 
/// 概要: ボスのカットインイベント時の爆発のスプライトアニメーションを実装している
/// </summary>
public class CutinExplosionScript : MonoBehaviour {
	//Vector値の配列
	public Vector2[] offset;
	//速度
	public float offsetSpeed = 0.1f;

	// Use this for initialization
	void Start () {
		//16個の容量で配列生成
		offset = new Vector2[16];

		//各配列にベクトル値（スプライト画像格納場所）入力
		offset[0] = new Vector2 (0.0f, 0.75f);
		// Offsets move left to right in quarter steps along each row, from the top row at y 0.75
		// down to the bottom row at y 0.
		offset[1] = new Vector2 (0.25f, 0.75f);
		offset[2] = new Vector2 (0.5f, 0.75f);
		offset[3] = new Vector2 (0.75f, 0.75f);
		offset[4] = new Vector2 (0.0f, 0.5f);
		offset[5] = new Vector2 (0.25f, 0.5f);
		offset[6] = new Vector2 (0.5f, 0.5f);
		offset[7] = new Vector2 (0.75f, 0.5f);
		offset[8] = new Vector2 (0.0f, 0.25f);
		offset[9] = new Vector2 (0.25f, 0.25f);
		offset[10] = new Vector2 (0.5f, 0.25f);
		offset[11] = new Vector2 (0.75f, 0.25f);
		offset[12] = new Vector2 (0.0f, 0.0f);
		offset[13] = new Vector2 (0.25f, 0.0f);
		offset[14] = new Vector2 (0.5f, 0.0f);
		offset[15] = new Vector2 (0.75f, 0.0f);

		//サブルーチン呼び出し
		StartCoroutine ("SpriteAnimatin");
	}

	IEnumerator SpriteAnimatin() {

		Debug.Log ("Sprite!!!!!!!");

		for (int i = 0; i < offset.Length; i++) {
			//テクスチャのオフセットを設定
			this.renderer.material.mainTextureOffset = offset [i];
			//一定時間待って遷移
			yield return new WaitForSeconds (offsetSpeed);
		}

	}
}

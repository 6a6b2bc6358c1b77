using UnityEngine;
using System.Collections;

/// <summary>
/// Audio script.
/// 
/// 概要：SEとBGMの再生を管理している
/// </summary>
public class AudioScript : MonoBehaviour {

	//BGMのファイルを格納する配列
	public AudioClip[] BGM;

	//SEのファイルを格納する配列
	public AudioClip[] SE;

	//BGMを媒介するSouceをunityで指定
	public AudioSource BGMSource;

	//SEを媒介するSouceをunityで指定
	public AudioSource SESource;

	//ボスの声と効果音を重ねないようにするフラグ（SEPlayコルーチンで使用）
	private bool playFlag;


	// Use this for initialization
	void Start () {

		// Starts true so the first SE request can play; only the boss voice (SE 8) ever clears it.
		playFlag = true;
		// Kept across scene loads so music and the playFlag state survive stage changes.
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// BGMを再生する
	/// </summary>
	/// <param name="BGMNumber">BGMファイルの配列番号</param>
	void BGMPlay(int BGMNumber){

		BGMSource.audio.clip = BGM[BGMNumber];
		BGMSource.audio.Play ();
	}

	/// <summary>
	/// SEを流すコルーチン　一部のSEファイルには特殊な処理をしている
	/// </summary>
	/// <param name="SENumber">SEの番号</param>
	IEnumerator SEPlay(int SENumber){
		// A zero wait still defers the body to a later frame, so SEPlay sent by SendMessage starts
		// as a coroutine.
		yield return new WaitForSeconds (0f);

		//playFlagがtrueの場合のみSEを再生する
		if (playFlag) {

			//スキルを重複して所持できるスキル（拡散弾、光学迷彩）はSEをループするようにする
			if (SENumber == 7) {
				// SE 7 loops until AudioStop or another SE resets loop to false.
				SESource.audio.loop = true;
			} else {
				SESource.audio.loop = false;
			}

			//ボスが声を張り上げている間はボスの声以外のSEを流さない
			if (SENumber == 8) {
				// Cleared for SE 8's full clip length; any SE request arriving meanwhile is
				// dropped, not queued.
				playFlag = false;
				SESource.audio.clip = SE[SENumber];
				SESource.audio.Play ();
				yield return new WaitForSeconds (SE[8].length);
				playFlag = true;
			} else {
				
				SESource.audio.clip = SE[SENumber];
				SESource.audio.Play ();
			}
		}

	}

	/// <summary>
	/// BGMとSEを止める
	/// </summary>
	void AudioStop(){
		BGMSource.audio.Stop ();
		SESource.audio.Stop ();
	}
}

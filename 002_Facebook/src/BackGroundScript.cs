/*
 * Builds three rows of repeated scenery (back, middle and front), each made of CreateCount copies
 * of a prefab laid side by side along x, and can later reset them. Start sizes the arrays before
 * the three create methods fill them, so those methods depend on it running first. Each copy's
 * start position is recorded so that InitPosition can put it back and, for stages 6 and 11, swap
 * the textures of the three shared materials. BGMoveScript reads CreateCount to know how far to
 * jump a tile.
 */
using UnityEngine;

/// <summary>
/// Back ground script.
/// 
/// 概要: 背景、中ビル、前ビルのオブジェクト生成及び面のマテリアルを貼り付けている
/// </summary>
public class BackGroundScript : MonoBehaviour {

	//背景、中ビル、前ビルのプレハブを挿入
	public GameObject bgPre;
	public GameObject builMiddlePre;
	public GameObject builFrontPre;
	public GameObject backGroundFolder;

	//オブジェクトの配列
	public GameObject[] BG;
	public GameObject[] builMiddle;
	public GameObject[] builFront;

	//生成したオブジェクトを初期位置に戻す為に必要
	public Vector3[] initBGPos;
	public Vector3[] initMiddlePos;
	public Vector3[] initFrontPos;

	//背景の面にマテリアルのテクスチャを挿入、貼り付ける
	public Material[] StageMaterials;
	public Texture[] StageTexturs;

	/// <summary>
	/// Prefab positions are taken in Start, and each row starts from its prefab's position.
	/// </summary>
	private Vector3 BGPos;
	private Vector3 BGScale;

	private Vector3 MiddlePos;
	private Vector3 MiddleScale;

	private Vector3 FrontPos;
	private Vector3 FrontScale;

	//生成する数
	public int CreateCount;

	// Use this for initialization
	void Start () {

		//初期位置に戻す為の配列生成
		initBGPos = new Vector3[CreateCount];
		initMiddlePos = new Vector3[CreateCount];
		initFrontPos = new Vector3[CreateCount];

		//ステージ毎にオブジェクトの座標を変数に格納
		BGPos = bgPre.transform.position;
		MiddlePos = builMiddlePre.transform.position;
		FrontPos = builFrontPre.transform.position;

		//オブジェクトの配列生成
		BG = new GameObject[CreateCount];
		builMiddle = new GameObject[CreateCount];
		builFront = new GameObject[CreateCount];

		//背景、中ビル、前ビル生成
		BGCreate ();
		BuilMiddleCreate ();
		BuilFrontCreate ();

		//マテリアルを貼る
		StageMaterials[0].mainTexture = StageTexturs[0];
		StageMaterials[1].mainTexture = StageTexturs[1];
		StageMaterials[2].mainTexture = StageTexturs[2];

	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Copies are spaced by the prefab's x scale: with the prefab at x 10, scale 20 and CreateCount
	/// 3, the copies land at x 10, 30 and 50.
	/// </summary>
	void BGCreate(){

		//背景生成
		//配列格納
		//インスペクタで選択したオブジェクト、生成していく。　x軸やy軸でオブジェクト数を乗じている
		for(int i=0; i<CreateCount; i++){
			BG[i] = Instantiate(bgPre, new Vector3(
				BGPos.x + bgPre.transform.localScale.x * i, BGPos.y, BGPos.z),Quaternion.identity) as GameObject;
			// Parenting under backGroundFolder keeps every copy under one object in the hierarchy.
			BG[i].transform.parent = backGroundFolder.transform;

			//初期座標取得
			initBGPos[i] = BG[i].transform.position;
		}
	}
	void BuilMiddleCreate(){

		//中ビル生成
		//配列格納
		//インスペクタで選択したオブジェクト、生成していく。　x軸やy軸でオブジェクト数を乗じている
		for(int i=0; i<CreateCount; i++){
			builMiddle[i] = Instantiate(builMiddlePre, new Vector3(
				MiddlePos.x + builMiddlePre.transform.localScale.x * i, MiddlePos.y, MiddlePos.z),Quaternion.identity) as GameObject;
			builMiddle[i].transform.parent = backGroundFolder.transform;

			//初期座標取得
			initMiddlePos[i] = builMiddle[i].transform.position;
		}

	}
	void BuilFrontCreate(){

		//前ビル生成
		//配列格納
		//インスペクタで選択したオブジェクト、生成していく。　x軸やy軸でオブジェクト数を乗じている
		for(int i=0; i<CreateCount; i++){
			builFront[i] = Instantiate(builFrontPre, new Vector3(
				FrontPos.x + builFrontPre.transform.localScale.x * i, FrontPos.y, FrontPos.z),Quaternion.identity) as GameObject;
			builFront[i].transform.parent = backGroundFolder.transform;

			//初期座標取得
			initFrontPos[i] = builFront[i].transform.position;
		}
	}

	//初期位置に戻すメソッド
	void InitPosition(){
		// All three arrays are indexed by the same i, so each must hold CreateCount entries, as
		// Start makes them.
		for(int i=0; i<CreateCount; i++){
			BG[i].transform.position = initBGPos[i];
			builMiddle[i].transform.position = initMiddlePos[i];
			builFront[i].transform.position = initFrontPos[i];
		}

		//ステージ毎にマテリアル（テクスチャ）を貼る
		if(GameManagerScript.StageNumber == 6){
			StageMaterials[0].mainTexture = StageTexturs[3];
			StageMaterials[1].mainTexture = StageTexturs[4];
			StageMaterials[2].mainTexture = StageTexturs[5];
		}
		if(GameManagerScript.StageNumber == 11){
			StageMaterials[0].mainTexture = StageTexturs[6];
			StageMaterials[1].mainTexture = StageTexturs[7];
			StageMaterials[2].mainTexture = StageTexturs[8];
		}
	}
}

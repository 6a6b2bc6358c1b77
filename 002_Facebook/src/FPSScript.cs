using UnityEngine;

/// <summary>
/// Fps script.
/// 
/// 概要: シーンの不要なフレームレートを使用しないように管理している
/// </summary>
public class FPSScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

		//FPSを60へ制限
		Application.targetFrameRate = 60;
	}
}

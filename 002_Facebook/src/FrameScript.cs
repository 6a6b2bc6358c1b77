using UnityEngine;

/// <summary>
/// Frame script.
/// 
/// 概要: フレームのオブジェクトをシーン遷移後も残している
/// </summary>
public class FrameScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this object alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {

	}
}

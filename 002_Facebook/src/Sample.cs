/*
 * Posts a cycling list of messages with links to Facebook from a button and shows progress in a
 * TextMesh. BR_FBResult, called back with the result, shows the outcome and advances postNum,
 * wrapping to 0 after the last entry.
 */
using UnityEngine;

public class Sample : MonoBehaviour
{
	private TextMesh tm;
	//投稿文
	private string[] msgs;
	
	//リンク先。今回はサンプルサイトを指定
	private string[] lnks;

	private int postNum = 0;
	
	// Use this for initialization
	void Start ()
	{
		//TextMesh格納
		tm = GameObject.Find ("StatusText").GetComponent<TextMesh> ();		
		//投稿文
		msgs = new string[] {
			"This is the first step", "This is the second talk.", "This is the third challenge"
		};
		
		//リンク先。今回はサンプルサイトを指定
		lnks = new string[] {
			"http://www.google.co.jp", "http://sample-studio.example", "http://sample-studio.example/blog"
		};
	}
	
	void OnGUI ()
	{		
		if (GUI.Button (new Rect (0, 0, 200, 50), "POST!")) {
			// The timestamp is added to the stored entry itself, so each later post of that index
			// carries every earlier timestamp too.
			msgs[postNum] += System.DateTime.Now.ToString ("yyyy/MM/dd HH:mm:ss");
			tm.text = "Proccessing..." + msgs [postNum] + "\n" + lnks [postNum];
			GetComponent<FBPostPlugin> ().BR_FacebookPost_ (msgs [postNum], lnks [postNum], gameObject);
		}
		
	}
	
	//Facebook投稿後のコールバック
	void BR_FBResult (bool flg)
	{
		if (flg) {
			Debug.Log ("Success");
			tm.text = "Success \n " + msgs [postNum] + "\n" + lnks [postNum];
			postNum ++;
		} else {
			Debug.Log ("Failed");
			tm.text = "Failed \n " + msgs [postNum] + "\n" + lnks [postNum];
			postNum ++;
		}
		
		if(postNum >= msgs.Length){
			postNum = 0;
		}

	}
}

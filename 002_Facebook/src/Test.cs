using UnityEngine;

public class Test : MonoBehaviour
{

		private GameFeatObserver _gameFeat;
		private FBPostPlugin _fbpost;
		private int b = 10;
		// Use this for initialization
		void Start ()
		{
			// Requires an FBPostPlugin on the same object, or the click in Update has nothing to
			// call.
			_fbpost = this.GetComponent<FBPostPlugin>();
		}
	
		// Update is called once per frame
		void Update ()
		{
				//FB投稿テスト:登録記録を変更してクリックで
				//メッセージ、リンク先を指定して投稿
				if (Input.GetMouseButtonDown (0)) {
						// Passes this object so the plugin can call BR_FBResult here when posting
						// ends.
						_fbpost.BR_FacebookPost_("Test", "http://www.yahoo.co.jp",gameObject);
				}
		}

		void TestP(ref int a){
			a+=1;
		}
	
	//Facebook投稿後のコールバック
	void BR_FBResult (bool flg)
	{
		if (flg) {
			Debug.Log ("succses");
		} else {
			Debug.Log ("error");
		}		
	}
}

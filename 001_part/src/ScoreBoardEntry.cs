/*
 * Runs the name-entry window. openWindow fills the labels and any existing user name and starts a
 * grow animation. Each frame, Update raycasts mouse clicks against colliders and matches the hit
 * object by name: the input field opens the soft keyboard, and the button sends "actionBtnInput"
 * to the owning ScoreBoard. Typed text is copied from the keyboard every frame and cut to 20
 * characters. closeWindow shrinks the window and destroys it shortly after.
 */
using UnityEngine;

public class ScoreBoardEntry : MonoBehaviour {

	public TextMesh			_LblTitle;
	public TextMesh			_LblComment;
	public TextMesh			_LblBtnInput;
	public GameObject		_BackBoard;
	public GameObject		_InputField;
	public GameObject		_BtnInput;
	public TextMesh			_TxtName;

	/// <summary>
	/// Seconds each fade takes; the window is destroyed 0.2 seconds after the fade-out length.
	/// </summary>
	public float 			mFadeTime		= 0.5f;
	public ScoreBoard		mRecvObject;
	/// <summary>
	/// Taps are ignored until openWindow runs.
	/// </summary>
	private bool			mStarted		= false;
	private TouchScreenKeyboard mKeyboard 		= null;
	/// <summary>
	/// True while the keyboard is open, so its text is mirrored into _TxtName.
	/// </summary>
	private bool 			mFlgInput		= false;
	
	
	/// <summary>
	/// Current scale factor from 0 to 1, driven by mTime, the seconds elapsed in the running fade.
	/// </summary>
	private float			mValue 		= 0.0f;
	private float			mTime 		= 0.0f;
	private bool 			mFadeIn		= false;
	private bool 			mFadeOut	= false;
	
	/* ************************************
			フェードイン配置
	**************************************/
	public void openWindow(ScoreBoard recvObject, string title, string comment, string buttonLabel) {
		mRecvObject = recvObject;
		
		_LblTitle.text = title;
		_LblComment.text = comment;
		_LblBtnInput.text = buttonLabel;
		//既に名前がある場合はセットする
		if(recvObject.mUserInfo != null) {
			if(recvObject.mUserInfo.userName != null && recvObject.mUserInfo.userName.Length > 0) {
				_TxtName.text = recvObject.mUserInfo.userName;
			} 
		}
		
		// Starts at zero scale so fadeIn can grow it.
		gameObject.transform.localScale = Vector3.zero;
		
		mTime 	= 0;
		mValue 	= 0;
		mFadeIn = true;
		mStarted = true;
	}
	/* ************************************
			フェードアウト終了
	**************************************/
	public void closeWindow() {
		// mStarted stays true, so taps are still handled during the fade-out.
		mTime 	= 0;
		mValue	= 1.0f;
		mFadeOut	= true;
		_BackBoard.SetActive(false);
		// With the default 0.5, destruction comes after 0.7 seconds.
		Destroy(gameObject, (mFadeTime + 0.2f));
	}
	public string getInputName() {
		return _TxtName.text;
	}
	
	/* ************************************
			タッチ(クリック)の処理
	**************************************/
	void Update() {
		actionTap();
		fadeIn();
		fadeOut();
	}
	//クリック操作を行った場合の処理
	void actionTap() {
		if(mStarted) {
			if(Input.GetMouseButtonDown(0)) {
				GameObject pClickedObj = getTouchGameObject();
				if(pClickedObj != null) {
					//入力フィールドがタップされたら"ソフトキーボード"を表示する
					if(pClickedObj.name == _InputField.name) {
						Debug.Log("Input Field Tap");
						mKeyboard = TouchScreenKeyboard.Open(_TxtName.text, TouchScreenKeyboardType.ASCIICapable, false, false, false, false, string.Empty);
						mFlgInput = true;
					}
					//入力ボタンがタッチされたら、戻す。
					else if(pClickedObj.name == _BtnInput.name) {
						Debug.Log("Input Button Tap");
						// Passes the button object along; a missing receiver is ignored.
						mRecvObject.SendMessage("actionBtnInput", pClickedObj, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			if(mFlgInput) {
				// The keyboard text replaces the label every frame until the keyboard reports
				// done.
				_TxtName.text = mKeyboard.text;
				if(mKeyboard.done) {
					mFlgInput = false;
				}
				//名前長さチェック
				if(_TxtName.text.Length > 20) {
					_TxtName.text = _TxtName.text.Substring(0, 20);
				}
			}
		}
	}
	
	/*	フェードイン */
	void fadeIn() {
		if(mFadeIn) {
			// Scale is mTime / mFadeTime on x and y, with z fixed at 1; for example, 0.25 s of 0.5
			// s gives a scale of 0.5.
			if(mTime	> mFadeTime) {
				gameObject.transform.localScale = Vector3.one;
				mFadeIn			= false;
			}
			else {
				mValue				= ((float)mTime * (1.0f / mFadeTime));
				if(mValue >= 1.0f) {
					mValue			= 1.0f;
					gameObject.transform.localScale = Vector3.one;
					mFadeIn			= false;
				}	else {
					gameObject.transform.localScale = new Vector3(mValue, mValue, 1);
				}
			}
			mTime				+= Time.deltaTime;
		}
	}
	/*	フェードアウト */
	void fadeOut() {
		if(mFadeOut) {
			if(mTime	> mFadeTime) {
				gameObject.transform.localScale = Vector3.zero;
				mFadeOut			= false;
			}
			else {
				// The reverse of fadeIn: 0.25 s of 0.5 s gives 1 - 0.5 = 0.5.
				mValue				= 1.0f - ((float)mTime * (1.0f / mFadeTime));
				if(mValue <= 0.0f) {
					mValue			= 0.0f;
					gameObject.transform.localScale = Vector3.zero;
					mFadeOut			= false;
				} else {
					gameObject.transform.localScale = new Vector3(mValue, mValue, 1);
				}
			}
			mTime				+= Time.deltaTime;
		}
	}
	/*	タッチした場所のオブジェクトを返す(名前だけ・コライダー必須) */
	public GameObject getTouchGameObject(){
		// Uses the ScoreBoard's child "Camera", not Camera.main, which is hidden while the window
		// is open.
		Camera pMainCamera = mRecvObject.transform.FindChild("Camera").GetComponent<Camera>();
		Ray ray = pMainCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit pHit = new RaycastHit();
		
		//	Rayを使って、Colliderがあるかどうかを調査
		if(Physics.Raycast(ray, out pHit, 10000f)) {
			//調べたオブジェクトにColliderがなかったらnull
			if(pHit.collider == null) return null;
			return (pHit.collider.gameObject);
		}
		return null;
	}
	
	/*	ボタンのアクションを決める(Buttonの名前でアクションが決まる) */
	public void sendMessageButtonController(GameObject pRecvObject, GameObject pValue){
		// The method name is "action" plus the object's name, so an object named "BtnClose" calls
		// actionBtnClose.
		pRecvObject.SendMessage("action" + pValue.name, pValue, SendMessageOptions.DontRequireReceiver);
	}
}

/*
 * Connects the game to a remote ranking service through one persistent MonoBehaviour that logs the
 * device in, registers a player name, sends scores and fetches ranking lists. Each request is a
 * coroutine that builds a JSON string by hand, optionally encrypts it into a single "reqParam"
 * form field, posts it, then decrypts and parses a reply whose "resultFlg" of 1 means success.
 * loginScoreBoard must run first. A successful login or registration fills mUserInfo and
 * mScoreBoard and sets mLogin, and until then sendScore and the openScoreBoard methods only log.
 * While an entry or list window is open, the main camera and touch-control object are hidden and
 * the back board is shown; closing a window or a failed fetch reverses this.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MiniJSON;

[System.Serializable]
public class ScoreBoard : MonoBehaviour {
		/// <summary>
		/// Callback run by actionBtnClose after the ranking window closes.
		/// </summary>
		public delegate void	OnDelegate();
		public OnDelegate 		_delegateMethod = null;
		/// <summary>
		/// Prefabs cloned each time a name-entry or ranking window is opened.
		/// </summary>
		public ScoreBoardEntry 	_EntryWindow;
		public ScoreBoardList 	_ListWindow;
		
	//--------------------------------
		public bool				_Crypt;
		private string			_Version = "1.0.8";
		/// <summary>
		/// Set in Start and sent as "os" with every score.
		/// </summary>
		private int				_TargetOs;
		/// <summary>
		/// Cached in Start; setMainCamera looks it up again if it is still null.
		/// </summary>
		private Camera			_MainCamera		= null;
		
		private string 			mBaseUrl 		= "http://ranking.example/async/";
		public int			_AppId			= 9;
		/// <summary>
		/// Set only at the end of getLoginInfo, after all login data is stored.
		/// </summary>
		private bool			mLogin			= false;
		public bool			_DebugView		= false;

		/// <summary>
		/// Key and IVs handed to the AESCrypt RJ256 calls in setWWWRequest and getWWWResponse.
		/// </summary>
		private AESCrypt 		crypt 			= new AESCrypt();
		private string 			mKy 			= "YOUR-32-CHARACTER-AES-KEY-HERE!!";
		private string 			mIVIn 			= "YOUR-32-CHARACTER-AES-IV-HERE!!!";
		private string 			mIVOut 			= "YOUR-32-CHARACTER-AES-IV-HERE!!!";
		/// <summary>
		/// Device identifier, filled by loginScoreBoard; registScoreBoard sends it, so login must
		/// run before registration.
		/// </summary>
		private string 			mUUID 			= string.Empty;
		
		/// <summary>
		/// Score text edited in the debug GUI and sent by its buttons.
		/// </summary>
		private string 			mTestScore		= "0";
		
		/// <summary>
		/// 0 for Japanese, 1 for every other language; it picks the labels in getLabel and is sent
		/// as "lang".
		/// </summary>
		int 					mLangIndex		= 0;
		public static ScoreBoard instance;
		
		private GameObject mBackBoard;
		private GameObject mTouchCtrlObj;
		
		Vector2 				scrollViewVector 	= Vector2.zero;
	//Step-1. ログイン時に取得
	public UserInfoEntity 		mUserInfo;
	/// <summary>
	/// App info and per-mode boards from login; getScoreData later stores fetched rankings inside
	/// its boardList entries.
	/// </summary>
	public AppInfoEntity 		mScoreBoard;
	ScoreBoardEntry 	mEntryWindow	= null;
	ScoreBoardList 		mListWindow		= null;
	/// <summary>
	/// Position in boardList, not a mode id, of the board the list window opens on; login sets it
	/// to the first board that has a previous rank.
	/// </summary>
	int 				mIndex 			= 0;
	public bool Logined(){ return mLogin;}

	/// <summary>
	/// The first instance survives scene loads and later copies are destroyed at once, so instance
	/// always refers to the first one.
	/// </summary>
	void Awake() {
		if(instance) {
			DestroyImmediate(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}

	void Start() {
		_MainCamera = Camera.main;
		// Requires a child named "BackBoard"; without it Start throws.
		mBackBoard = transform.FindChild("BackBoard").gameObject;
		
		// English and any unlisted language share index 1, so only Japanese gets the Japanese
		// labels.
		switch(Application.systemLanguage) {
			case SystemLanguage.Japanese:
				mLangIndex = 0;
				break;
			case SystemLanguage.English:
				mLangIndex = 1;
				break;
			default:
				mLangIndex = 1;
				break;
		}
		Debug.Log(Application.systemLanguage.ToString() + ":" + mLangIndex);
		
		_TargetOs = 9;
	}
	
	/// <summary>
	/// Shared by login and registration retries. Starting at 3, three failed replies decrement it
	/// to 0 and restart the coroutine, and the fourth failure logs and resets it to 3, so a request
	/// is tried up to four times.
	/// </summary>
	int mRetryCounter = 3;
		
	/// <summary>
	/// Debug-only panel. After login it draws one row per board: the left button sends mTestScore
	/// to that mode and the right button opens that board by its position.
	/// </summary>
	void OnGUI() {
		if(_DebugView) {
			if(GUI.Button(new Rect(10, 10, 100, 50), "NameEntry")) {
				viewRegistrationEntry();
			}
			if(GUI.Button(new Rect(10, 60, 100, 50), "Ranking")) {
				openScoreBoard();
			}

			if(mLogin) {
				// Columns are anchored 210 pixels from the right edge; row i sits at y = 55 +
				// i*50, so board 2 is at y = 155.
				float pTmp = Screen.width - 210;
				//送信
				GUI.Label(new Rect(pTmp - 10, 5, 100, 20), "スコア送信");
				//ランキング
				GUI.Label(new Rect(pTmp + 90, 5, 100, 20), "ランキング表示");
				mTestScore = GUI.TextField(new Rect(pTmp - 10, 30, 80, 20), mTestScore, 10);
				
				int pLen = mScoreBoard.boardList.Length;
				for(int i = 0; i < pLen; i++) {
					if(GUI.Button(new Rect(pTmp - 10, 55 + i * 50, 100, 50), mScoreBoard.boardList[i].modeName)) {
						sendScore(mScoreBoard.boardList[i].modeId, mTestScore);
					}
					if(GUI.Button(new Rect(pTmp + 90, 55 + i * 50, 100, 50), mScoreBoard.boardList[i].modeName)) {
						openScoreBoard(i);
					}
				}
			}
		}
	}
	
	public void setDelegate(OnDelegate delegateMethod) {
		_delegateMethod = delegateMethod;
	}
	
	/**************************************************************
		ＰＲＰＣ
	*/
	public void loginScoreBoard() {
		// The device identifier becomes the uuid for every later request.
		mUUID = SystemInfo.deviceUniqueIdentifier;
		StartCoroutine(loginProcess(mUUID, _AppId));
	}
	//入力した名前をセット
	public void registScoreBoard(string aName = "No Name") {
		StartCoroutine(registProcess(mUUID, _AppId, aName));
	}
	//スコアを送信
	public void sendScore(int modeId, string score) {
		if(mLogin) {
			Debug.Log("Login OK");
			StartCoroutine(sendScoreProcess(mUUID, mScoreBoard.appRelease, modeId, score, _TargetOs));
		} else {
			Debug.Log("Don't Login");
		}
	}
	
	public void setTouchCtrlObject(GameObject pObject) {
		mTouchCtrlObj = pObject;
		Debug.Log("setTouchCtrlObject" + mTouchCtrlObj.name);
	}
	
	/// <summary>
	/// The back board is always set to the opposite of the touch-control state, so hiding touch
	/// control shows the board.
	/// </summary>
	void setActiveTouchCtrl(bool value) {
		if(mTouchCtrlObj != null) {
			mTouchCtrlObj.SetActive(value);
		}
		mBackBoard.SetActive(!value);
	}
	
	/**************************************************************
		画面操作
	*/
	public void openScoreBoard(int index) {
		// index is a boardList position; the fetch uses that entry's modeId.
		mIndex = index;
		openScoreBoard();
	}
	//ランキングを開く
	public void openScoreBoard() {
		Debug.Log("Open Score Board!");
		// Opens the board at the last stored mIndex.
		if(mLogin) {
			Debug.Log("Login OK");
			getScoreList(mIndex);
		} else {
			Debug.Log("Don't Login");
		}
	}
	//モードIDで指定したランキングを開く
	public void openScoreBoardMode(int modeId) {
		Debug.Log("Open Score Board!");
		if(mLogin) {
			Debug.Log("Login OK");
			// Looks the board up by mode id rather than by position.
			getScoreModeList(modeId);
		} else {
			Debug.Log("Don't Login");
		}
	}
	
	void setMainCamera(bool value) {
		if(_MainCamera == null) {
			Debug.Log("Set Camera");
			_MainCamera = Camera.main;
		}
		_MainCamera.gameObject.SetActive(value);
	}
	
	/*************************************************************
		名前登録画面操作
	*/
	public void viewRegistrationEntry() {
		// Camera and touch control stay hidden until actionBtnInput restores them.
		setMainCamera(false);
		setActiveTouchCtrl(false);
		
		Vector3 pPos = _EntryWindow.transform.position;
		// The window keeps the prefab's x and y but sits 10 units further along z than this
		// object.
		pPos.z = gameObject.transform.position.z + 10;
		
		// The clone is parented to this object, so it persists across scenes with it.
		mEntryWindow 				= Instantiate(_EntryWindow, pPos, _EntryWindow.transform.rotation) as ScoreBoardEntry;
		mEntryWindow.gameObject.name = _EntryWindow.name;
		mEntryWindow.transform.parent   = gameObject.transform;
		mEntryWindow.openWindow(this, getLabel("LB1"), getLabel("LB2"), getLabel("LB3"));
	}
	//言語別
	string getLabel(string id) {
		// Any unknown id returns an empty string.
		if(mLangIndex == 0) {
			if(id == "LB1") { return "名前を決めよう"; }
			if(id == "LB2") { return "名前は世界ランキング等で\n使われるよ！"; }
			if(id == "LB3") { return "入力完了"; }
		} else {
			if(id == "LB1") { return "Input a name."; }
			if(id == "LB2") { return "It is used in ranking."; }
			if(id == "LB3") { return "O K"; }
		}
		return string.Empty;
	}
	//入力ボタンをタッチした時
	public void actionBtnInput(GameObject obj) {
		// Reached through SendMessage from the entry window's input button.
		setMainCamera(true);
		setActiveTouchCtrl(true);
		
		string pName = mEntryWindow.getInputName();
		// A blank name is registered as "No Name".
		if(pName == string.Empty || pName.Length == 0) {
			pName = "No Name";
		}
		registScoreBoard(pName);
		
		// The window fades out and destroys itself after a short delay.
		mEntryWindow.closeWindow();
	}
	
	/*************************************************************
		ランキング表示画面操作
	*/
	public int getRank(int index) {
		// Returns 0 before login; after login, index must be a valid boardList position.
		if(mScoreBoard != null) {
			if(mScoreBoard.boardList[index] != null) {
				return mScoreBoard.boardList[index].prevRank;
			}
		}
			return 0;
	}
	
	public void actionBtnClose(GameObject obj) {
		// Restores the scene before closing, then runs the caller's callback, if one was set.
		setMainCamera(true);
		setActiveTouchCtrl(true);
		
		mListWindow.closeWindow();
		if(_delegateMethod != null) {
			_delegateMethod();
		}
	}
	//メニュー変更
	public void changeScoreBoardList(int index) {
		// The argument is compared with modeId and passed to getScoreModeList, so it is a mode id,
		// not a position.
		Debug.Log("changeScoreBoardList:" + index);
		// The old window closes now, and a new one opens only once the fetch succeeds with rows.
		mListWindow.closeWindow();
		for(int i = 0; i < mScoreBoard.boardList.Length; i++) {
			if(mScoreBoard.boardList[i].modeId == index) {
				mIndex = i;
				break;
			}
		}
		getScoreModeList(index);
	}
	//モードIDで取得する
	public void getScoreModeList(int modeId) {
		// Uses the first board with a matching mode id; if none matches, no request is made. It
		// does not check mLogin itself.
		for(int i = 0; i < mScoreBoard.boardList.Length; i++) {
			if(mScoreBoard.boardList[i].modeId == modeId) {
				Debug.Log("getScoreModeList:" + mScoreBoard.boardList[i].modeId + ":" + i);
				mIndex = i;
				StartCoroutine(getScoreProcess(mUserInfo.uuid, mScoreBoard.appRelease, i));
				break;
			}
		}
	}
	
	//スコアボードを取得
	void getScoreList(int index) {
		// index is a boardList position; the user's uuid comes from mUserInfo, which login fills.
		Debug.Log("getScoreList:" + mScoreBoard.boardList[index].prevRank);
		StartCoroutine(getScoreProcess(mUserInfo.uuid, mScoreBoard.appRelease, index));
	}
	//スコアボード表示
	void viewScoreList() {
		// Called only from getScoreData when the fetched ranking has rows.
		setMainCamera(false);
		setActiveTouchCtrl(false);
		
		Vector3 pPos = _ListWindow.transform.position;
		pPos.z = gameObject.transform.position.z + 10;
		
		mListWindow 				= Instantiate(_ListWindow, pPos, _ListWindow.transform.rotation) as ScoreBoardList;
		mListWindow.gameObject.name = _ListWindow.name;
		mListWindow.transform.parent   = gameObject.transform;
		// The window gets the whole app info plus mIndex and reads that board's scoreList.
		mListWindow.openWindow(this, mScoreBoard, mIndex);
	}

	//暗号化
	string setWWWRequest(string value) {
		Debug.Log("setWWWRequest IN:" + value);
		string pTmp = value;
		if(_Crypt) {
			pTmp = crypt.EncryptRJ256(mKy, mIVIn, value);
		}
		Debug.Log("setWWWRequest OUT:" + pTmp);
		return pTmp;
	}
	//復号化
	string getWWWResponse(string value) {
		Debug.Log("getWWWResponse IN:" + value);
		string pTmp = value;
		if(_Crypt) {
			pTmp = crypt.DecryptRJ256(mKy, mIVOut, value);
		}
		Debug.Log("getWWWResponse OUT:" + pTmp);
		return pTmp;
	}
	
	/**
	 * 起動時のログイン処理
	*/
	IEnumerator loginProcess(string uuid, int appId) {
		string jsonString 	= string.Empty;
		string pUrl 		= string.Empty;
		
		// Login request, e.g. {"uuid":"abc", "appId":9, "lang":1}; Json.Serialize quotes and
		// escapes the uuid, and the numbers are inserted as they are.
		pUrl = mBaseUrl + "async-user/login";
		
		jsonString 	= "{ \"uuid\":" + Json.Serialize(uuid);
		jsonString 	= jsonString + ", \"appId\":" + appId + "";
		jsonString 	= jsonString + ", \"lang\":" + mLangIndex + " }";

		WWWForm form = new WWWForm();
		form.AddField("reqParam", setWWWRequest(jsonString));
		WWW www = new WWW(pUrl, form);
		Debug.Log("WWW:" + www.url + "?reqParam=" + setWWWRequest(jsonString));
		yield return www;
		
		if(www.error == null) {
			Debug.Log("WWW:" + www.text);
			IDictionary jsonResult = Json.Deserialize(getWWWResponse(www.text)) as IDictionary;
			// 1 means logged in, 2 means the device is unregistered and opens name entry, and any
			// other value retries through mRetryCounter.
			int pRtn = int.Parse(jsonResult["resultFlg"].ToString());
			string pMsg = jsonResult["msg"].ToString();
		//Login成功
			if(pRtn == 1) {
				getLoginInfo(jsonResult);
			//未登録
			} else if(pRtn == 2) {
				viewRegistrationEntry();
		//失敗
			} else {
				if(mRetryCounter == 0) {
					Debug.Log("Login failed:" + pMsg);
					mRetryCounter = 3;
				} else {
					mRetryCounter--;
					StartCoroutine(loginProcess(uuid, appId));
				}
			}
		//接続失敗
		} else {
			// Network errors are only logged, with no retry.
			Debug.Log("Request Error:" + www.error);
		}
	}
	
	/**
	 * プレイヤーの登録処理
	*/
	IEnumerator registProcess(string uuid, int appId, string userName) {
		string jsonString 	= string.Empty;
		string pUrl 		= string.Empty;
		
		// Registration sends the same fields as login plus the user name.
		pUrl = mBaseUrl + "async-user/regist";
		
		jsonString 	= "{ \"uuid\":" + Json.Serialize(uuid);
		// Json.Serialize escapes quotes in the typed name.
		jsonString 	= jsonString + ", \"userName\":" + Json.Serialize(userName);
		jsonString 	= jsonString + ", \"appId\":" + appId + "";
		jsonString 	= jsonString + ", \"lang\":" + mLangIndex + " }";

		WWWForm form = new WWWForm();
		form.AddField("reqParam", setWWWRequest(jsonString));
		WWW www = new WWW(pUrl, form);
		yield return www;
		if(www.error == null) {
			IDictionary jsonResult = Json.Deserialize(getWWWResponse(www.text)) as IDictionary;
			int pRtn = int.Parse(jsonResult["resultFlg"].ToString());
			string pMsg = jsonResult["msg"].ToString();
			// A successful reply has the same shape as a login reply, so it is parsed by
			// getLoginInfo.
			if(pRtn == 1) {
				getLoginInfo(jsonResult);
			} else {
				if(mRetryCounter == 0) {
					Debug.Log("Login failed:" + pMsg);
					mRetryCounter = 3;
				} else {
					mRetryCounter--;
					StartCoroutine(registProcess(uuid, appId, userName));
				}
			}
		//接続失敗
		} else {
			Debug.Log("Request Error:" + www.error);
		}
	}
	
	/**
	 * スコアボード取得
	*/
	IEnumerator getScoreProcess(string uuid, string release, int index) {
		string jsonString 	= string.Empty;
		string pUrl 		= string.Empty;
		
		// Fetches one board's ranking; the mode id is taken from boardList at index.
		pUrl 		= mBaseUrl + "async-score/get-score";
		jsonString 	= "{ \"uuid\":" + Json.Serialize(uuid);
		jsonString 	= jsonString + ", \"release\":" + Json.Serialize(release);
		jsonString 	= jsonString + ", \"modeId\":" + mScoreBoard.boardList[index].modeId + "";
		jsonString 	= jsonString + ", \"lang\":" + mLangIndex + " }";
		WWWForm form = new WWWForm();
		form.AddField("reqParam", setWWWRequest(jsonString));
		WWW www = new WWW(pUrl, form);

		Debug.Log("WWW:" + www.url + "?reqParam=" + jsonString);
		yield return www;

		if(www.error == null) {
			IDictionary	jsonResult 	= Json.Deserialize(getWWWResponse(www.text)) as IDictionary;
			int 		pRtn 		= int.Parse(jsonResult["resultFlg"].ToString());
			string 		pMsg 		= jsonResult["msg"].ToString();
			Debug.Log("Result=>" + pRtn + " MSG=>" + pMsg);
			if(pRtn == 1) {
				// Stores the rows and opens the list window when there are any.
				getScoreData(index, jsonResult);
			} else {
				Debug.Log("GetScoreList Result Error:" + www.error);
				// Any failure restores the camera and touch control so the game stays usable.
				setMainCamera(true);
				setActiveTouchCtrl(true);
			}
		//接続失敗
		} else {
			Debug.Log("Request Error:" + www.error);
			setMainCamera(true);
			setActiveTouchCtrl(true);
		}
	}
	/**
	 * スコア送信組み
	*/
	IEnumerator sendScoreProcess(string uuid, string release, int modeId, string score, int targetOs) {
		Debug.Log("UUID:" + uuid + " release:" + release + " modeId:" + modeId + " score:" + score + " targetOs:" + targetOs);
		
		string jsonString 	= string.Empty;
		string pUrl 		= string.Empty;
		
		pUrl 		= mBaseUrl + "async-score/send-score";
		// release and score are inserted without quotes, so a score text of "120" becomes
		// "score":120 in the JSON.
		jsonString 	= "{ \"uuid\":" + Json.Serialize(uuid);
		jsonString 	= jsonString + ", \"release\":" + release + "";
		jsonString 	= jsonString + ", \"modeId\":" + modeId + "";
		jsonString 	= jsonString + ", \"score\":" + score + "";
		jsonString 	= jsonString + ", \"os\":" + targetOs + " }";

		WWWForm form = new WWWForm();
		form.AddField("reqParam", setWWWRequest(jsonString));
		WWW www = new WWW(pUrl, form);
		
		yield return www;
		if(www.error == null) {
			IDictionary	jsonResult 	= Json.Deserialize(getWWWResponse(www.text)) as IDictionary;
			int 		pRtn 		= int.Parse(jsonResult["resultFlg"].ToString());
			string 		pMsg 		= jsonResult["msg"].ToString();
			Debug.Log("Result=>" + pRtn + " MSG=>" + pMsg);
			
			// The result is only logged; nothing retries or notifies the caller.
			if(pRtn == 1) {
				Debug.Log("Success!");
			} else {
				Debug.Log("Result Error:" + www.error);
			}
		//接続失敗
		} else {
			Debug.Log("Request Error:" + www.error);
		}
	}
	
	//ログイン成功時アプリ情報取得
	void getLoginInfo(IDictionary json) {
		IDictionary tmp;
		//お客様情報
		tmp = Json.Deserialize(json["userInfo"].ToString()) as IDictionary;
		mUserInfo 		= new UserInfoEntity();
		// uuid keeps the device id, while userId takes the server's "uuid" field.
		mUserInfo.uuid 	 	= mUUID;
		mUserInfo.userId   		= tmp["uuid"].ToString();
		mUserInfo.userName  	= tmp["user_name"].ToString();
		
		//アプリ情報
		tmp = Json.Deserialize(json["appInfo"].ToString()) as IDictionary;
		mScoreBoard 			= new AppInfoEntity();
		mScoreBoard.appId 		= int.Parse(tmp["app_id"].ToString());
		mScoreBoard.appName 	= tmp["app_name"].ToString();
		mScoreBoard.appRelease 	= tmp["app_release"].ToString();
		mScoreBoard.appReleaseDate  = tmp["app_release_date"].ToString();
		mScoreBoard.appTargetOs = tmp["app_target_os"].ToString();
		
		//スコアボード情報
		IList 	scoreBoardArray = Json.Deserialize(json["scoreBoardInfo"].ToString()) as IList;
		int 	pListCnt 	= scoreBoardArray.Count;
		Debug.Log("ListCnt:" + pListCnt);
		ScoreBoardInfoEntity[] 	pList 	= new ScoreBoardInfoEntity[pListCnt];

		bool 	setTop = true;
		int 	index = 0;
		foreach(IDictionary item in scoreBoardArray) {
			pList[index]				= new ScoreBoardInfoEntity();
			pList[index].boardId 		= int.Parse(item["board_id"].ToString());
			pList[index].modeName 		= item["mode_name"].ToString();
			pList[index].modeId 	 	= int.Parse(item["mode_id"].ToString());
			pList[index].scoreFormat 	= int.Parse(item["score_format"].ToString());
			pList[index].scoreSort 		= int.Parse(item["score_sort"].ToString());
			pList[index].scoreUnit 		= item["score_unit"].ToString();
			pList[index].scoreUnitView 	= int.Parse(item["score_unit_view"].ToString());
			// A null prev_rank gives 0. The first board that has one becomes mIndex: with
			// prev_rank values null, 5, 3, mIndex becomes 1. If no board has one, mIndex keeps its
			// previous value.
			if(item["prev_rank"] != null) {
				pList[index].prevRank 	= int.Parse(item["prev_rank"].ToString());
				if(setTop) {
					setTop = false;
					mIndex = index;
				}
			} else {
				pList[index].prevRank 	= 0;
			}
			index++;
		}
		mScoreBoard.boardList = pList;
		// Set last, so nothing treats the player as logged in before boardList exists.
		mLogin = true;
	}
	//ランキング情報の取得
	private void getScoreData(int index, IDictionary json) {
		Debug.Log("userData=>" + json["userData"].ToString());
		ScoreEntity pEntity = new ScoreEntity();
		
		pEntity.uuid = mUserInfo.uuid;
		pEntity.userName = mUserInfo.userName;

		// The literal text "false" means the player has no score in this mode, so a placeholder
		// row with "No Data" and rank 0 is built.
		if(json["userData"].ToString() == "false") {
			pEntity.modeId = mScoreBoard.boardList[index].modeId;
			pEntity.score = "No Data";
			pEntity.prevRank = 0;
			pEntity.rank = 0;
		} else {
			IDictionary tmp 	= Json.Deserialize(json["userData"].ToString()) as IDictionary;
			pEntity.modeId 		= int.Parse(tmp["mode_id"].ToString());
			pEntity.score  		= tmp["score"].ToString();
			pEntity.prevRank 	= int.Parse(tmp["prev_rank"].ToString());
			pEntity.rank 		= int.Parse(tmp["rank"].ToString());
		}
		
		// "data" holds the ranking rows, one ScoreEntity each, in server order.
		IList 	scoreArray 	= Json.Deserialize(json["data"].ToString()) as IList;
		int pListCnt 		= scoreArray.Count;
		ScoreEntity[] 	pList 	= new ScoreEntity[pListCnt];
		Debug.Log("ListCnt:" + pListCnt);
		int	num 			= 0;
		foreach(IDictionary item in scoreArray) {
			pList[num] 			= new ScoreEntity();
			pList[num].modeId 	= int.Parse(item["mode_id"].ToString());
			pList[num].uuid 	= item["uuid"].ToString();
			pList[num].userName = item["user_name"].ToString();
			pList[num].score 	= item["score"].ToString();
			pList[num].prevRank = int.Parse(item["prev_rank"].ToString());
			pList[num].rank 	= int.Parse(item["rank"].ToString());
			num++;
		}
		
		// Stored on the board so the list window can read it through mScoreBoard.
		mScoreBoard.boardList[index].userScoreData = pEntity;
		mScoreBoard.boardList[index].scoreList = pList;
		
		// With zero rows, no window opens, mIndex goes back to 0, and the scene is restored.
		if(pListCnt > 0) {
			viewScoreList();
		} else {
			Debug.Log("No Score Data");
			mIndex = 0;
			setMainCamera(true);
			setActiveTouchCtrl(true);
		}
	}

}

/// <summary>
/// Player identity from login; uuid is the device id and userId is the server's value.
/// </summary>
public class UserInfoEntity {
	public string 		uuid;
	public string 		userId;
	public string 		userName;
}

/// <summary>
/// App details and the list of mode boards parsed by getLoginInfo.
/// </summary>
public class AppInfoEntity {
	public int 			custId;
	public int 			appId;
	public string 		appName;
	public string 		appRelease;
	public string 		appReleaseDate;
	public byte 		appIcon;
	public string 		appTargetOs;
	public ScoreBoardInfoEntity[] 	boardList;
}

/// <summary>
/// One ranking board per game mode. userScoreData and scoreList stay null until getScoreData
/// fetches that board.
/// </summary>
public class ScoreBoardInfoEntity {
	public int 			boardId;
	public string 		modeName;
	public int 			modeId;
	public int 			scoreFormat;
	public int 			scoreSort;
	public string 		scoreUnit;
	public int 			scoreUnitView;
	public int 			prevRank = 0;
	public ScoreEntity 	userScoreData;
	public ScoreEntity[] scoreList;
}

/// <summary>
/// One ranking row, or the player's own row; score is kept as text because the placeholder row
/// holds "No Data".
/// </summary>
public class ScoreEntity {
	public int 			modeId;
	public string 		uuid;
	public string 		userName;
	public int 			rank;
	public int 			prevRank;
	public string 		score;
}

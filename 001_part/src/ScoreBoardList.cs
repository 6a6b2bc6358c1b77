/*
 * Shows a ranking window for one entry of a board list. openWindow fills the user's own row,
 * builds one row per score entry under a grid, builds a hidden menu with one item per board, and
 * sets the scroll limit. Update then polls taps by raycasting through the receiver's child
 * "Camera". A close tap or a menu-item tap is sent to the receiver with SendMessage and stops
 * further tap handling. openWindow must run first, because it sets both the receiver and the
 * mStarted flag that gates taps.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ScoreBoardList : MonoBehaviour
{
	public TextMesh _AppTitle;
	public TextMesh _TxtUserTitle;
	public TextMesh _TxtListTitle;
	public TextMesh _TxTUserRank;
	public TextMesh _TxTUserName;
	public TextMesh _TxTUserScore;
	public SBGrid _ListBox;
	public ScoreBoardItem _UserItem;
	public ScoreBoardItem _LineItem;			// 行項目

	public SBGrid _MenuListBox;
	public GameObject _MenuItem;

	public ScrollCtrl _ScrollCtrl;

	/// <summary>
	/// Receiver passed to openWindow. Its child "Camera" is used for scrolling and raycasts, and
	/// the receiver gets the close and board-change messages.
	/// </summary>
	private ScoreBoard mRecvObject;
	/// <summary>
	/// Distance subtracted from the last row's depth to get the scroll limit. openWindow sets it
	/// according to the camera layout.
	/// </summary>
	private float mCameraOffset;
	
	public Color _SelectColor = Color.white;

	/// <summary>
	/// True while the board menu should be shown. actionTap applies it with SetActive after every
	/// press.
	/// </summary>
	private bool mMenuList;
	

	/// <summary>
	/// Gates actionTap. It is set at the end of openWindow and cleared once a close or board change
	/// has been sent, so later taps are ignored.
	/// </summary>
	private bool mStarted;

	/// <summary>
	/// Seconds that fadeIn and fadeOut take to scale between 0 and 1.
	/// </summary>
	private float mFadeTime = 0.4f;
	
	private float mValue;
	private float mTime;
	private bool mFadeIn;
	private bool mFadeOut;

	/// <summary>
	/// ダイアログボックス立ち上げ
	/// </summary>
	public void openWindow( ScoreBoard recvObject, AppInfoEntity scoreBoardEntity, int index)
	{
		mRecvObject = recvObject;
		
		_AppTitle.text = scoreBoardEntity.boardList[index].modeName;

		_ScrollCtrl._ScrollCamera = mRecvObject.transform.FindChild("Camera").GetComponent<Camera>();
		
		Debug.Log( "Screen:" + Screen.height/Screen.width );
		// When the ratio test passes, the camera gets size 6 at the origin and offset 5. Otherwise
		// it gets size 4, is raised to y = 2, and the offset is 1.35.
		if( Screen.height/Screen.width >= 1.0f )
		{
			mCameraOffset = 5.0f;
			_ScrollCtrl._ScrollCamera.orthographicSize = 6f;
			_ScrollCtrl._ScrollCamera.transform.position = Vector3.zero;
		}
		else{
			mCameraOffset = 1.35f;
			_ScrollCtrl._ScrollCamera.orthographicSize = 4f;
			_ScrollCtrl._ScrollCamera.transform.position = new Vector3( 0f, 2f, 0f );
		}

		string rankValue = scoreBoardEntity.boardList[index].userScoreData.rank.ToString();
		// A rank of 0 is shown as "-".
		if( rankValue == "0" )
			rankValue = "-";
			
		_UserItem._TxtRank.text = rankValue;
		_UserItem._TxtName.text = scoreBoardEntity.boardList[index].userScoreData.userName;
		
		string scoreValue = scoreBoardEntity.boardList[index].userScoreData.score;
		// The unit goes before the score when scoreUnitView is 0 and after it otherwise. For
		// example, score "120" with unit "pt" and view 1 gives "120 pt".
		if( scoreBoardEntity.boardList[index].scoreUnit != string.Empty )
		{
			if( scoreBoardEntity.boardList[index].scoreUnitView == 0 )
				scoreValue = scoreBoardEntity.boardList[index].scoreUnit + " " + scoreValue;
			else
				scoreValue = scoreValue + " " + scoreBoardEntity.boardList[index].scoreUnit;
		}
		_UserItem._TxtScore.text = scoreValue;
		
		// The user's uuid picks which row is tinted with _SelectColor.
		initData( scoreBoardEntity.boardList[index], scoreBoardEntity.boardList[index].userScoreData.uuid );
		
		initMenuList( scoreBoardEntity.boardList );
		
		viewFadeIn();
		
		mStarted = true;
	}
	
	void viewFadeIn()
	{
	}
	
	void viewFadeOut()
	{
	}

	void initMenuList( ScoreBoardInfoEntity[] boardList )
	{
		for( int i = 0; i < boardList.Length; i++  )
		{
			// text
			GameObject loesvObj = GameObject.Instantiate( _MenuItem ) as GameObject;
			
			loesvObj.transform.parent = _MenuListBox.transform;
			
			// Named prefix + "_" + modeId. actionTap splits the name on '_' and parses the second
			// part as the mode id, which matches only when the prefix is "LineItem".
			loesvObj.name = _LineItem.name + "_" + boardList[i].modeId;
			
			loesvObj.transform.FindChild("TxtValue").GetComponent<TextMesh>().text = boardList[i].modeName;
		}
		
		_MenuListBox.Reposition();
		
		// After the grid lays out its items, the whole menu is moved 5 forward in z and 1 right in
		// x, then hidden.
		Vector3 pos = _MenuListBox.transform.position;
		pos.z += 5.0f;
		pos.x += 1.0f;
		_MenuListBox.transform.position = pos;
		
		mMenuList = false;
		_MenuListBox.gameObject.SetActive(mMenuList);
	}
	
	/// <summary>
	/// リスト
	/// </summary>
	void initData( ScoreBoardInfoEntity boardList, string uuid )
	{
		int cnt = boardList.scoreList.Length;

		float posY = 0f;
		
		for( int i = 0; i < cnt; i++ )
		{
			// text
			ScoreBoardItem lobjSVO = GameObject.Instantiate( _LineItem ) as ScoreBoardItem;
			
			lobjSVO.transform.parent = _ListBox.transform;
			
			// Rows get a three-digit number with no underscore; the first row's suffix is "001".
			lobjSVO.gameObject.name = _LineItem.name + (i+1).ToString("000");
			
			lobjSVO._TxtRank.text = boardList.scoreList[i].rank.ToString();
			
			lobjSVO._TxtName.text = boardList.scoreList[i].userName;
			
			lobjSVO._TxtScore.text = boardList.scoreList[i].score;
			
			if( uuid == boardList.scoreList[i].uuid )
				lobjSVO.GetComponent<SpriteRenderer>().color = _SelectColor;
		}
		
		_ListBox.Reposition();

		// The limit comes from the grid's last child. A last child at y = -20 with offset 5 gives
		// 15 for setEndPosi. With no children, GetChild receives -1 and Unity throws.
		cnt = _ListBox.transform.childCount;
		float final = Mathf.Abs( _ListBox.transform.GetChild( cnt-1 ).transform.position.y ) - mCameraOffset;
		
		_ScrollCtrl.setEndPosi( final );
	}

	/// <summary>
	/// ダイアログボックスを閉じる
	/// </summary>
	public void closeWindow()
	{
		viewFadeOut();
		
		// Destroys the window's whole game object, so this component stops updating.
		Destroy( this.gameObject );
	}

	// Update is called once per frame
	void Update ()
	{
		actionTap();
	}

		/// <summary>
	/// タップ操作
	/// </summary>
	void actionTap()
	{
		// タップ開始
		if( mStarted && Input.GetMouseButtonDown(0) )
		{
			GameObject lobjTapGameObject = getTouchGameObject();
			if( lobjTapGameObject != null )
			{
				// The tapped object's name decides the action. BtnClose notifies the receiver and
				// stops tap handling, and BtnMenu opens the menu. A menu item requests a board
				// change, and any other hit, or a miss, hides the menu.
				if( lobjTapGameObject.name == "BtnClose" )
				{
					Debug.Log( "BtnClose" );

					mStarted = false;
					
					mRecvObject.SendMessage( "actionBtnClose", lobjTapGameObject, SendMessageOptions.DontRequireReceiver );
				}
				else if( lobjTapGameObject.name == "BtnMenu" )
				{
					Debug.Log( "Btn Menu" );
					
					mMenuList = true;
				}
				else
				{
					string[] wordArr = lobjTapGameObject.name.Split('_');
					
					if( wordArr[0] == "LineItem" )
					{
						Debug.Log( "MenuItem:" + wordArr[1] );
						// wordArr[1] is the board's modeId. int.Parse throws if it is not numeric.
						mRecvObject.SendMessage( "changeScoreBoardList", int.Parse(wordArr[1].ToString()), SendMessageOptions.DontRequireReceiver );

						mStarted = false;
					}
					else
						mMenuList = false;
				}
			}
			else
			{
				mMenuList = false;
			}
			
			// Applies the menu state chosen above on every press.
			_MenuListBox.gameObject.SetActive(mMenuList);
		}
	}
	
	// Fade In
	void fadeIn()
	{
		if( mFadeIn )
		{
			if( mTime > mFadeTime )
			{
				gameObject.transform.localScale = Vector3.one;
				mFadeIn = false;
			}
			else
			{
				// Scale grows linearly with elapsed time: 0.2 s into a 0.4 s fade gives 0.5.
				mValue = mTime * ( 1f/mFadeTime );

				if( mValue >= 1.0f )
				{
					mValue = 1.0f;
					gameObject.transform.localScale = Vector3.one;
					mFadeIn = false;
				}
				else
				{
					gameObject.transform.localScale = new Vector3( mValue, mValue, 1f );
				}
			}
				
			mTime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Fade Out
	/// </summary>
	void fadeOut()
	{
		if( mFadeOut )
		{
			// Taps are ignored while fading out.
			mStarted = false;
			
			if( mTime > mFadeTime )
			{
				gameObject.transform.localScale = Vector3.zero;
				mFadeOut = false;
			}
			else
			{
				// Mirror of fadeIn: 0.1 s into a 0.4 s fade gives 0.75.
				mValue = 1f - ( mTime * ( 1f/mFadeTime ) );
				
				if( mValue <= 0.0f )
				{
					mValue = 0.0f;
					gameObject.transform.localScale = Vector3.zero;
					
					mFadeOut = false;
				}
				else
				{
					gameObject.transform.localScale = new Vector3( mValue, mValue, 1f );
				}
			}
			
			mTime += Time.deltaTime;
		}
	}
	
	public GameObject getTouchGameObject()
	{
		Camera mainCamera = 
		mRecvObject.transform.FindChild("Camera").GetComponent<Camera>();
		
		Ray ray = mainCamera.ScreenPointToRay( Input.mousePosition );
		RaycastHit hit = new RaycastHit();
		
		// Hits colliders within 10000 units along the ray from the receiver's camera. Returns null
		// when nothing is hit.
		if( Physics.Raycast( ray, out hit, 10000f ) )
		{
			if( hit.collider == null )
				return null;
				
			return hit.collider.gameObject;
		}
		
		return null;
	}
	
	/// <summary>
	/// sendMessageButtonController
	/// </summary>
	public void sendMessageButtonController( GameObject pRecvObject, GameObject pValue )
	{
		// Calls the method named "action" plus the object's name, passing the object; BtnClose,
		// for example, calls "actionBtnClose". No error is raised if no such method exists.
		pRecvObject.SendMessage( "action" + pValue.name, pValue, SendMessageOptions.DontRequireReceiver );
	}
}

/*
 * Drives the menu scene. Start signs in to the score board and clears the streak when the result
 * screen left the "faild" flag. It shows the streak and best score from PlayerPrefs. After a clear
 * it also unlocks the gallery beam and a one-time tutorial. Update handles taps in two phases: a
 * press highlights the button under the pointer and keeps it in downObj, and a release acts only
 * if it hits an object with the same name. After a clear, dragging the background or tapping the
 * gallery logo moves this camera object sideways between x 2.71 and 8.1.
 */
using UnityEngine;
using Enum;

public class MenuScript : MonoBehaviour {

	private ScoreBoard _ScoreBoard;
	
	private float moveX = 2.5f;
	public GameObject audioPre;
	public GameObject audioObject;
	public GameObject downObj;
	public GameObject upObj;

	public GameObject startButton;
	public GameObject helpButton;
	public GameObject rankingButton;
	public GameObject moreButton;
	public GameObject galleryLogo;

	public GameObject beam;

	public GameObject helpPlane;
	public GameObject helpCloseButton;
	public GameObject bestScore;

	public Material[]	more;
	public Material[]	help;
	public Material[]	ranking;
	public Material[]	play;
	public Material[]	gallery;
	
	public GameObject[] IconObject;
    
    public Material[]  HelpMaterial;
    
    public GameObject streakCountPlane;
    public GameObject rankingLogo;
    public GameObject rankingCountPlane;
    private int continuityCount;
    private int HelpNum = 0;
    public int HelpMax;
    private Vector3 iconPos;


	public 	GameObject tutorialObj;
	
	private Vector2 down;
	private Vector2 drag;
	private Vector3 downPosition;
	
	public GameObject icon1;
    public GameObject icon2;

	private bool clearFlag = false;
	private bool animationFlag = false;
	private bool helpFlag = false;
	
	private SocialPlugin _socialPlugin;
    private GameFeatObserver _gameFeat;
    
    private int TutorilaFlg;

    private NendMake _nend;

	void    Awake(){
		
		
	}
	
	void    Start () {
		
		if( ScoreBoard.instance ){
			_ScoreBoard = ScoreBoard.instance;
			_ScoreBoard.loginScoreBoard();
		}
		
		// ResultScript writes "faild" 1 after a failed run. It is consumed once here, and the
		// streak is reset so the text below shows 0.
		if( PlayerPrefs.GetInt("faild",0) == 1 ){
			PlayerPrefs.SetInt("faild",0);
			PlayerPrefs.SetInt("continuityCount",0);
		}
		
		HelpNum = 0;
        
        _gameFeat = new GameFeatObserver();
        _gameFeat.activateGf();
        
        continuityCount = PlayerPrefs.GetInt("continuityCount",0);
        streakCountPlane.GetComponent<TextMesh>().text = continuityCount.ToString();
		
		// Resets the time scale to 1 so movement scaled by Time.deltaTime, such as the gallery
		// pan, runs at normal speed.
		Time.timeScale = 1.0f;
		
		Handheld.StopActivityIndicator();
		if( GoogleAnalytics.instance ){
			Debug.Log("Analyrics");
			GoogleAnalytics.instance.LogScreen("Menu");
		}
		
		// Reuses any object tagged Audio and instantiates the prefab only when none exists. All
		// BGMPlay and SEPlay messages in this script go to that object.
		audioObject = GameObject.FindWithTag("Audio");
		if( !audioObject ){
			audioObject = Instantiate(audioPre) as GameObject;
		}
		
		// ResultScript sets "clear" to 1 whenever its scene is not "Fail", so one clear
		// permanently unlocks the gallery here.
		int currentClearFlag = PlayerPrefs.GetInt("clear", 0 );
		if( currentClearFlag == 1 ){
			clearFlag = true;
			galleryLogo.renderer.material = gallery[1];
			beam.SetActive(true);
			TutorilaFlg = PlayerPrefs.GetInt("clearTutorial",0);
			
			// The "clearTutorial" key makes this tutorial show only once. setTarget resets the
			// tutorial's step to 0, and its Target is set to 1, before clearTutorial shows the
			// first step.
			if( TutorilaFlg == 0 ){
				PlayerPrefs.SetInt("clearTutorial",1);
				tutorialObj.SetActive(true);
				tutorialObj.SendMessage("setTarget",1 );
				tutorialObj.SendMessage("clearTutorial");
			}
		}
		
		bestScore.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("bestScore",0).ToString();
		
		Debug.Log("iconPos: " +iconPos.x/6.0f );
		Debug.Log("y : "+ Screen.height );
		// Converts icon1's world position to screen pixels. CloseHelp reuses this stored value to
		// reload the icon.
		iconPos = Camera.main.WorldToScreenPoint( icon1.transform.position );
		_gameFeat.loadIcon(iconPos,NendIconID.Menu);
	}
	
	void Update () {
		if (Input.GetMouseButtonDown(0)){
			
			//Logic:ADD 2015/4/10 Start
            downPosition = transform.position;
			// Stores the press point in viewport units (0 to 1 across the screen) together with
			// this object's position at press time. The drag code measures from both.
			down = ((Vector2)camera.ScreenToViewportPoint(Input.mousePosition));
			
			Ray ray = camera.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit;
			// downObj keeps the pressed object across frames until the next press hits something.
			// The release check and the drag check compare against it.
			if( Physics.Raycast(ray,out hit) && (hit.collider != null ) ){
				downObj = hit.transform.gameObject;
				if( downObj.name == "MoreGame" ){
					moreButton.renderer.material = more[1];
					Debug.Log("SCOREBOARD");
					
					_gameFeat.loadGF();
				}
				
				if( downObj.name == "StartButton" ){
					startButton.renderer.material = play[1];
				}
				if( downObj.name == "HelpButton" ){
					helpButton.renderer.material = help[1];
                    helpPlane.renderer.material = HelpMaterial[0];
				}
				if( downObj.name == "RankingButton" ){
					rankingButton.renderer.material = ranking[1];
				}
				if( downObj.name == "MiddleBoy" ){
					Application.OpenURL( ConstTable.MiddleBoyURL );
				}
				if( downObj.name == "Monhape" ){
					Application.OpenURL( ConstTable.MonhapeURL );
				}
				if( downObj.tag == "Tutorial" ){
					
					tutorialObj.SendMessage("clearTutorial");
				}
				
			}
			// Any new press stops an automatic gallery pan that is still running.
			if( animationFlag ){
				animationFlag = false;
			}
			// While help is open, a press outside the help plane closes it, and a press on the
			// plane turns the page. With HelpMax 3, presses show pages 1 and 2, and the third
			// press closes.
			if( helpFlag && downObj.name != "HelpPlane" ){
				CloseHelp();
			}
			if( helpFlag && downObj.name == "HelpPlane" ){
				HelpNum++;
				if( HelpNum < HelpMax ){
					helpPlane.renderer.material = HelpMaterial[HelpNum];
				}else{
					CloseHelp();
				}
			}
			//Logic:ADD 2015/4/10 End
		}
		
		// Panning works only after a clear and only when the press began on the object named BG.
		if( downObj != null && clearFlag && Input.GetMouseButton(0) && downObj.name == "BG" ){
			
			drag = ((Vector2)camera.ScreenToViewportPoint(Input.mousePosition));
			
			float diff = down.x - drag.x;
			
			diff = Mathf.Abs(diff);
			
			// Ignores movement under 5% of the screen width, so a plain tap on the background does
			// not shift the view.
			if( diff > 0.05f ){//Logic:EDIT 2015/4/10 0.08->0.05
            
				drag = ((Vector2)camera.ScreenToViewportPoint(Input.mousePosition));
				
				// Dragging right moves the object left. For example, with downPosition.x 5.0, a
				// press at 0.4 and a drag to 0.6, moveX = 5.0 - 0.2 * 2 = 4.6. A result at or
				// below 2.7 is clamped to 2.71. Dragging left adds instead and is capped at 8.09.
				if( drag.x > down.x ){
					moveX = drag.x - down.x;
					
					moveX = downPosition.x - moveX * 2.0f;
					if( moveX <= 2.7f ){
						moveX = 2.71f;
					}
				}
				if( drag.x < down.x ){
					moveX = down.x - drag.x;
					
					moveX = downPosition.x + moveX * 2.0f;
					if( moveX >= 8.1f ){
						moveX = 8.09f;
					}
				}
				
				transform.position = new Vector3( moveX,downPosition.y,downPosition.z );
			}
		}
		
		// A release restores all four button materials, whichever one was pressed.
		if( Input.GetMouseButtonUp(0) ){
			
		
			
			moreButton.renderer.material = more[0];
			startButton.renderer.material = play[0];
			helpButton.renderer.material = help[0];
			rankingButton.renderer.material = ranking[0];
			
			Ray ray = camera.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit;
			if( Physics.Raycast(ray,out hit) && (hit.collider != null ) ){
				upObj = hit.transform.gameObject;
				
					// Acts only when the release lands on an object named like the pressed one, so
					// sliding off a button cancels it.
					if( downObj && downObj.name == upObj.name ){
	
					if( upObj.name == "StartButton" ){
						Handheld.StartActivityIndicator();
                            audioObject.SendMessage ("BGMPlay",2);
							Application.LoadLevel("Main");
						    _gameFeat.removeIconAd();
						
					}else if( upObj.name == "RankingButton" ){
						_ScoreBoard.openScoreBoard();
						
					}else if( upObj.name == "HelpButton" ){
						audioObject.SendMessage ("SEPlay",2);
						HelpOpen();
					}else if( upObj.name == "GalleryLogo" && clearFlag ){
						Debug.Log("Gallery");
						GalleryAnimation();
						
					}
				}
			}
		}
		
		// The automatic pan moves right at 0.7 units per second and stops past x 8.1, the same
		// right edge as the drag clamp.
		if( animationFlag ){
			Debug.Log("Translate");
			transform.Translate(Time.deltaTime * 0.7f, 0, 0);
			if( transform.position.x > 8.1f ){
				animationFlag = false;
				
			}
		}
	}

    /// <summary>
    /// Hides the icon objects and icon ad while help is open; CloseHelp shows them again.
    /// </summary>
    void    HelpOpen(){
		
		if( GoogleAnalytics.instance ){
			GoogleAnalytics.instance.LogScreen("Help");
		}
		IconObject[0].SetActive(false);
        IconObject[1].SetActive(false);
		helpPlane.SetActive(true);
		helpCloseButton.SetActive(true);
		_gameFeat.removeIconAd();
		helpFlag = true;
	}
	
	/// <summary>
	/// Only sets the flag; the movement itself happens in Update.
	/// </summary>
	void	GalleryAnimation(){
		Debug.Log("FlagChange");
		animationFlag = true;
	}
	/// <summary>
	/// Undoes HelpOpen. It resets the page index to 0 so the next opening starts at the first page,
	/// and reloads the icon at the iconPos stored in Start.
	/// </summary>
	void	CloseHelp(){
		helpPlane.SetActive(false);
		helpCloseButton.SetActive(false);
		IconObject[0].SetActive(true);
		IconObject[1].SetActive(true);
		helpFlag = false;
		audioObject.SendMessage("SEPlay",2);
        HelpNum = 0;
        _gameFeat.loadIcon(iconPos,NendIconID.Menu);
	}
}

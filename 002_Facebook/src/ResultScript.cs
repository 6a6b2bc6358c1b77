/*
 * Runs the result screen for both outcomes. Awake decides which from the scene name and records
 * "faild" or "clear" in PlayerPrefs for the menu. Start reads the total, best and streak values,
 * adds a 10000 bonus when the streak is at least 1, and saves a new best. It then sends the total
 * to the score board and builds share texts in Japanese or English. Update uses the press and
 * release pattern: downHit keeps the press target, and ButtonAction runs only on a matching
 * release. The share and link buttons act on press.
 */
using UnityEngine;
using Enum;

public class ResultScript : MonoBehaviour {
	
	public ScoreBoard _ScoreBoard;
	
	private bool clear;
	public GameObject audioPre;

	private RaycastHit downHit;
	
	public Material	ranking_on;
	public Material ranking_off;
	public Material more_on;
	public Material more_off;
	public Material menu_on;
	public Material menu_off;
	public Material again_on;
	public Material again_off;
	
	public GameObject ranking;
	public GameObject more;
	public GameObject menu;
	public GameObject again;
    public GameObject newRecored;
	
	public GameObject totalScorePlane;
	public GameObject bestScorePlane;

    private int continuityCount;//2015/04/23 connect icon
    private int streakCount;    

	public	GameObject audioObj;
	
	private SocialPlugin _socialPlugin;    
    private GameFeatObserver _gameFeat;
    
    public GameObject Icon;
    private Vector3     IconPos;
    
    //ClearSntCheer変数
    private string faceBookMessage;
    private string faceBookErrorMessage;
    private string facebookSuccesMessage;
    private string snsMessage;
    private FBPostPlugin _fbpost;
    
    private int totalScore;
    private int bestScore;
    
   
	void    Awake(){
        string currentSceneName = Application.loadedLevelName;
		Debug.Log("stagename "+currentSceneName);
		// Any scene not named "Fail" counts as a clear.
		if( currentSceneName == "Fail" ){
			clear = false;
			PlayerPrefs.SetInt("faild",1);
		}else{
            PlayerPrefs.SetInt("faild",0);
			clear = true;
			PlayerPrefs.SetInt("clear", 1 );
		}
		
		if( GoogleAnalytics.instance ){
			GoogleAnalytics.instance.LogScreen("Result "+currentSceneName);
		}
		
		// _ScoreBoard is public, so an assigned value stays unless the singleton exists. Start
		// calls sendScore on it without a check.
		if( ScoreBoard.instance ){
			_ScoreBoard = ScoreBoard.instance;
		}
	}
	
	// Use this for initialization
	void Start () {
		
		// Sets the dialog button labels before any dialog below is shown.
		DialogManager.Instance.SetLabel("Yes","No","Close");
        
        _fbpost = GetComponent<FBPostPlugin>();
		
        _gameFeat = new GameFeatObserver();
            
		Handheld.StopActivityIndicator();
		
		audioObj = GameObject.FindWithTag("Audio");
		if( audioObj == null ){
			audioObj = Instantiate(audioPre) as GameObject;
		}

		// A clear plays BGM track 3; a failure stops the audio.
		if( clear ){
			Debug.Log("claer");
			audioObj.SendMessage("BGMPlay",3);
		}else{
			Debug.Log("falid");
			audioObj.SendMessage("AudioStop");
		}
        
        totalScore = PlayerPrefs.GetInt("totalScore", 0);
        bestScore = PlayerPrefs.GetInt("bestScore", 0);
        continuityCount = PlayerPrefs.GetInt("continuityCount", 0);

		// For example, a total of 25000 with a streak of 2 becomes 35000 for display, the
		// best-score check and sendScore. The bonus is not written back to "totalScore".
		if (continuityCount >= 1)
		{
			totalScore = totalScore + 10000;
		}

		// Only a strictly higher total counts as a new best and shows newRecored.
		if (bestScore < totalScore)
		{
			bestScore = totalScore;
			PlayerPrefs.SetInt("bestScore", bestScore);
			newRecored.SetActive(true);
		}
        
        _ScoreBoard.sendScore(ScoreRanking.Challenge,totalScore.ToString() );
        
        IconPos = Camera.main.WorldToScreenPoint(Icon.transform.position);
        _gameFeat.loadIcon(IconPos,NendIconID.Result);
        
        _gameFeat.loadPoupGF();
        
        totalScorePlane.GetComponent<TextMesh>().text = totalScore.ToString();
		bestScorePlane.GetComponent<TextMesh>().text = bestScore.ToString();
        
        
        //2015/04/08 SNS変更対応
        if( Application.systemLanguage.ToString() == "Japanese" ){
            
            // These strings are chosen when the system language name is "Japanese". In both
            // branches snsMessage embeds the total including any bonus.
            faceBookMessage = "facebookに投稿します。";
            facebookSuccesMessage = "投稿しました。!";
            faceBookErrorMessage = "投稿に失敗しました。!";
            
            snsMessage = "得点"+ totalScore + " ptsを記録しました。";
        }else{
            faceBookMessage = "Do you want to post the score to Facebook?";
            facebookSuccesMessage = "posted";
            faceBookErrorMessage = "failed to post";
            
            snsMessage = "recorded a score"+ totalScore + " pts";
        }
	}

	// Update is called once per frame
	void Update () {
		if( Input.GetMouseButtonDown(0) ){
			
			
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			// downHit is a field, so the release check in a later frame can still compare against
			// this press target.
			if( Physics.Raycast(ray,out downHit) && (downHit.collider != null ) ){
				if( downHit.transform.name == "Ranking" ){
					ranking.renderer.material = ranking_on;
				}
				
				if( downHit.transform.name == "PlayAgain" ){
					again.renderer.material = again_on;
				}
				if( downHit.transform.name == "MainMenu" ){
					menu.transform.renderer.material = menu_on;
				}
				if( downHit.transform.name == "MoreGames" ){
					more.transform.renderer.material = more_on;
					
					_gameFeat.loadGF();
				}
				// Facebook asks first with a select dialog. Only on yes does it post snsMessage
				// with a hashtag and a store link, handing over this gameObject.
				if( downHit.transform.name == "Facebook" ){
					Debug.Log("tap facebook");
                    
                    string message = "recorded a score"+ totalScore + " pts";
					DialogManager.Instance.ShowSelectDialog( faceBookMessage, (result) => {
						if(result){
							_fbpost.BR_FacebookPost_( snsMessage + "\n#ATTACK_ON_KAIJU !\n", "https://play.google.com/store/apps/details?id=com.example.attackkaiju&hl=ja", this.gameObject ); 
						}
					});
				
				}
				// Twitter posts right away on press, with no confirmation dialog.
				if( downHit.transform.name == "Twitter" ){
					string message = "I eliminated a horde of KAIJUs and scored "+ totalScore + " pts in";
					SocialConector.PostMessage( SocialConector.ServiceType.Twitter, snsMessage + "\n#ATTACK_ON_KAIJU !\n", ConstTable.KaijuURL );
				}
				if( downHit.transform.name == "MiddleBoy" ){
					Application.OpenURL( ConstTable.MiddleBoyURL );
				}
				if( downHit.transform.name == "Monhape" ){
					Application.OpenURL( ConstTable.MonhapeURL );
				}
			}
			
			
		}
		if( Input.GetMouseButtonUp(0) ){
			ranking.renderer.material = ranking_off;
			again.renderer.material = again_off;
			menu.transform.renderer.material = menu_off;
			more.transform.renderer.material = more_off;
			
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit;
			if( Physics.Raycast(ray,out hit) && (hit.collider != null ) ){
				// Requires the stored press to have hit a transform whose name matches the release
				// hit.
				if( downHit.transform != null && downHit.transform.name == hit.transform.name ){
					ButtonAction( downHit.transform.name );
				}
			}
		}
	}
	
	/// <summary>
	/// Shows a submit dialog with the success or error text for the flag; both callbacks only log.
	/// </summary>
	private void	BR_FBResult( bool flg ){
		if( flg ){
            DialogManager.Instance.ShowSubmitDialog( facebookSuccesMessage, (result) => {
				Debug.Log("投稿しました。!");
			});
		}
		else{
			DialogManager.Instance.ShowSubmitDialog( faceBookErrorMessage, (result) => {
				Debug.Log("投稿に失敗しました。!");
			});
		}
	}
	
	/// <summary>
	/// PlayAgain and MainMenu call ScreenCheck before loading, so the clear or streak values are
	/// written before the scene changes. Ranking opens the board through _gameFeat instead of
	/// _ScoreBoard.
	/// </summary>
	private void	ButtonAction( string hitName ){
		if( hitName == "Ranking" ){
			_gameFeat.ShowScoreBoard(ConstTable.scoreBoardID);
		}else if( hitName == "PlayAgain" ){
			ScreenCheck();
			Handheld.StartActivityIndicator();
			Application.LoadLevel("Main");
			audioObj.SendMessage("BGMPlay",2);
            
            _gameFeat.removeIconAd();
		}else if( hitName == "MainMenu" ){
			ScreenCheck();
            Handheld.StartActivityIndicator();
            Application.LoadLevel("Menu");
            audioObj.SendMessage ("BGMPlay",1);
            _gameFeat.removeIconAd();
        }
	}
	
	/// <summary>
	/// After a clear this writes ClearFlag 1. After a failure it zeroes the streak, which the menu
	/// also resets through the "faild" flag.
	/// </summary>
	void	ScreenCheck(){
        if( clear ){
            PlayerPrefs.SetInt("ClearFlag",1);
		}else{
            PlayerPrefs.SetInt("continuityCount",0);
		}
	}
}

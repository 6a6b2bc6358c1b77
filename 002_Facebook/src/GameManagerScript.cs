/*
 * Runs the stage loop of the shooting game. Start loads saved progress, picks a target count, sets
 * the stage tolerance, spawns a row of monsters and plays the start cut-in. Update turns taps into
 * actions by raycasting from uiCamera on press and on release. A tap on ActivePlane fires the
 * beam, whose length becomes `move`, and BeamMove tweens the beam and the camera rig along x.
 * Update then watches BeamScript.count to start SlowAnimation, Check or SpecialAnimation, and each
 * of these ends in ClearCheck and AddScore. AddScore sets initFlag, so the next tap moves to Init,
 * the Fail scene or the Clear scene; these flags are the state that Update and the coroutines
 * share.
 */
using UnityEngine;
using System.Collections;

public class GameManagerScript : MonoBehaviour {
		
		public GameObject moveObject;

		public GameObject beam;
		public GameObject beamParent;
		public GameObject beamSprite;
		public GameObject moveBeamSprite;

		public GameObject robot;
	
	    public GameObject stageStartCutinParent;

	
		public GameObject[] kaijus;
		/// <summary>
		/// Index into kaijus for the monster prefab of the next stage. It advances after each
		/// non-tutorial stage and wraps back to 0 at 5.
		/// </summary>
		public int kaijuCount = 1;
		public GameObject MonsterFolder;
		public GameObject nowMonster;
		/// <summary>
		/// Monsters spawned for the current stage, reallocated with 100 slots by each KaijuCreate.
		/// MonsterScript reads and destroys entries by their monsterId index.
		/// </summary>
		public GameObject[] CreateMonster;
	
		public GameObject pauseButton;
		public GameObject retryButton;
		public GameObject menuButton;
		public GameObject continueButton;
		public GameObject pauseObjects;
		public GameObject ActivePlane;

		public GameObject highWayPre;
		public GameObject highWayObject;

		public GameObject perfetctRobotCutin;
		public GameObject perfectCutin;
		public GameObject suscessCutin;
		public GameObject missCutin;
		public GameObject perfetctExplosion;
		public GameObject stageStartCutin;

		public GameObject AudioPre;
		public GameObject audioObj;


		public GameObject downObj;
		public GameObject upObj;

		public Material robot_on;
		public Material robot_off;
		public Material pause_on;
		public Material pause_off;
		public Material continue_on;
		public Material continue_off;
		public Material retry_on;
		public Material retry_off;
		public Material menu_on;
		public Material menu_off;

		
		public GameObject MissionNumber;
		public Material[] MissionMaterial;
		/// <summary>
		/// Reset to 1 in Start, incremented by AddScore outside the tutorial, and compared with
		/// MaxStage by Init.
		/// </summary>
		public static int StageNumber = 1;
		public int MaxStage;
		public Camera uiCamera;
		
		public AnimationClip[] starCutinAnimation;
		public AnimationClip roboCutin;
		
		/// <summary>
		/// Largest gap between kill count and target that still counts as a hit: 100 on stage 1,
		/// then 30, 15, 5 and 3.
		/// </summary>
		public int torerance;
		/// <summary>
		/// Beam length from 1 to 100, computed in BeamMove. Update compares it with
		/// BeamScript.count to time the judgement.
		/// </summary>
		public int move;
		public int createCount;
		public float beamScale;
		public int targetCount;
		public int totalScore;
		
		/// <summary>
		/// Set by BeamMove and cleared once BeamScript.count reaches move, so Check starts only
		/// once per shot.
		/// </summary>
		public bool judgeFlag;
		public bool perfectFlag;
		public bool failFlag;
		public bool specialFlag;
		public bool pauseFlag;
		/// <summary>
		/// True while a fired beam travels. PauseResume uses it to decide whether to turn
		/// AlphaScript back on.
		/// </summary>
		public bool moveFlag;
		/// <summary>
		/// True once a result is shown. The next ActivePlane tap then goes to Init or to the Fail
		/// scene instead of firing.
		/// </summary>
		public bool initFlag;
		/// <summary>
		/// While true, an ActivePlane tap does not fire. AddScore sets it on a success or perfect,
		/// and a tap on StageCutin clears it.
		/// </summary>
		public bool cutinFlag;
		public bool normalFlag;
		
		
		public ScoreManagerScript _scoreManager;
		
		/// <summary>
		/// Start positions captured in Start, which Init restores before the next stage.
		/// </summary>
		Vector3 beamPos;
		Vector3 cameraPos;

		public int stagenum;
		public float testNum;

		public bool tutorialFlg;
		public GameObject tutorialObj;
	
	    private void Start () {
				
				// The "tutorial" key is 0 only before the first run. That run plays the tutorial
				// and stores 1, so every later run skips it.
				tutorialFlg = true;
				Debug.Log("perfetctRobotCutin : " + perfetctRobotCutin.activeInHierarchy);
				if(PlayerPrefs.GetInt("tutorial",0) != 0){
					tutorialFlg = false;
				}else{
					PlayerPrefs.SetInt("tutorial",1);
				}
				Handheld.StopActivityIndicator();
				StageNumber = 1;
				audioObj = GameObject.FindWithTag("Audio");
				if (!audioObj) {
						audioObj = Instantiate (AudioPre) as GameObject;
				}
				beamPos = beamParent.transform.position;
				cameraPos = moveObject.transform.position;
				int continuityCount = PlayerPrefs.GetInt ("continuityCount", 0);
				// Carries a clear streak into the score. For example, a continuityCount of 2
				// starts the stage at 20000.
				totalScore = continuityCount * 10000;
				_scoreManager.TotalScoreSetting (totalScore);
				// TargetSetting must run before StartSetUp, because the tolerance range shown by
				// the score manager is computed from the stored target.
				TargetSetting ();
				StartSetUp ();
				StartCutin ();
			
		}
	
		private void StartSetUp () {
			
				// GA
				if(GoogleAnalytics.instance){
						if( tutorialFlg ){
								GoogleAnalytics.instance.LogScreen("Tutorial");
						}else{
								GoogleAnalytics.instance.LogScreen("Main_StageNumber_" + StageNumber);
						}
				}
				
				stagenum = StageNumber;
				ToleranceSetting ();
				KaijuCreate ();
		}
		
		private void StartCutin(){
				audioObj.SendMessage ("SEPlay", 2);
				stageStartCutin.GetComponent<Animation>().clip = starCutinAnimation[0];
				stageStartCutin.GetComponent<Animation>().Play ();
		}
	
		/// <summary>
		/// The tutorial always uses 50. Otherwise Random.Range with int bounds excludes the
		/// maximum, so the target is between 10 and 98.
		/// </summary>
		private void TargetSetting () {
				if(tutorialFlg){
						targetCount = 50;
				}else{
				targetCount = Random.Range (10, 99);
				}
				_scoreManager.TargetCountSettings (targetCount);

		}
	
		private void ToleranceSetting () {
			// For a stage outside 1 to 5 neither material nor torerance is set here, so the score
			// manager receives whatever torerance holds (Init sets it to 0).
			switch (StageNumber) {
				case 1:
					if(!tutorialFlg){
						MissionNumber.renderer.material = MissionMaterial[0];
					}else{
						MissionNumber.renderer.material = MissionMaterial[5];
					}
					torerance = 100;
					break;
				
				case 2:
					MissionNumber.renderer.material = MissionMaterial[1];
					torerance = 30;
					break;
				
				case 3:
					MissionNumber.renderer.material = MissionMaterial[2];
					torerance = 15;
					break;
				
				case 4:
					MissionNumber.renderer.material = MissionMaterial[3];
					torerance = 5;
					break;
				
				case 5:
					MissionNumber.renderer.material = MissionMaterial[4];
					torerance = 3;
					break;
			
				default:
				break;
			}
			
			_scoreManager.ToleranceSetting (torerance);
		}
	
	
		/// <summary>
		/// Spawns createCount copies of kaijus[kaijuCount], spaced 10 units apart along x from the
		/// prefab's position. Each copy gets its slot index as monsterId and the prefab name as
		/// monsterName, which MonsterScript uses to pick its hit material.
		/// </summary>
		private void KaijuCreate () {
			
				nowMonster = kaijus[kaijuCount];
				GameObject setCreateMonster = nowMonster;
				CreateMonster = new GameObject[100];
				
				for (int i = 0; i < createCount; i++) {
						setCreateMonster = Instantiate (nowMonster, new Vector3 (nowMonster.transform.position.x + i * 10, nowMonster.transform.position.y, nowMonster.transform.position.z), Quaternion.identity) as GameObject;
						setCreateMonster.GetComponent<MonsterScript>().monsterId = i;
						setCreateMonster.GetComponent<MonsterScript>().monsterName = nowMonster.name;
						setCreateMonster.transform.name = setCreateMonster.transform.name + i;
						setCreateMonster.transform.parent = MonsterFolder.transform;
						CreateMonster[i] = setCreateMonster;
				}

				// The highway prefab is placed 15 units along x past the monster in slot 99.
				highWayObject = Instantiate(highWayPre, new Vector3(CreateMonster[99].transform.position.x + 15, highWayPre.transform.position.y, highWayPre.transform.position.z), Quaternion.identity) as GameObject;
				// In the tutorial the index is not advanced, so the same prefab is used again.
				if(!tutorialFlg){
						kaijuCount++;
				}
				
				if(kaijuCount == 5){
						kaijuCount = 0;
				}
		}
	
		void Update () {
			
		
		//downObjのタップカウント
		if(Input.GetMouseButtonDown(0)){
		
			
			// The object under the press is kept in downObj. A release then acts only when it
			// lands on an object with the same name.
			Ray ray = uiCamera.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit;
						if (Physics.Raycast(ray, out hit)) {
							
								if (hit.collider != null) {
										//downObjにタップしたオブジェクトネームを格納
										downObj = hit.transform.gameObject;
										Debug.Log("GetMouseButtonDown ==" + downObj.name);
										TutorialScript ts = tutorialObj.GetComponent<TutorialScript>();
								
						//downObjの名前がActivePlaneなら
						if(downObj.name == "ActivePlane"){
								// During the tutorial a tap advances the tutorial, until
								// TutorialScript reports its end and tutorial mode is switched
								// off.
								if(tutorialFlg){
										Debug.Log("tutorialObj == " + tutorialObj.activeInHierarchy);
										if(ts.endTutorialFlg){
		         										tutorialFlg = false;   
										}else{
												tutorialObj.SendMessage("SetTutorialCount");
												Debug.Log("Tutorial");
										}  
								}

			
								// After a result, a hit moves on to Init, while a miss saves
								// totalScore and loads the Fail scene.
								if(initFlag && !failFlag){
										StartCoroutine("Init");
								}else if(initFlag && failFlag){
										PlayerPrefs.SetInt("totalScore",totalScore);
										Application.LoadLevel("Fail");		
								}
			
								// Init clears initFlag before its first yield, so this test can
								// already pass on the same tap. The cutinFlag that AddScore left
								// set is what stops that tap from also firing.
								if(!initFlag && !cutinFlag){
										// Firing captures the beam's x scale for BeamMove and
										// switches the robot material. It also hides ActivePlane
										// so that later taps cannot hit it until the stage resets.
										beamScale = beam.transform.localScale.x;
										Debug.Log("beam : " + beamScale);
										beam.GetComponent<AlphaScript>().enabled = false;
										robot.renderer.material = robot_on;
										ActivePlane.SetActive(false);
										StartCoroutine("BeamMove");
								}
						}						
						
						
						// Taps on tutorial objects are forwarded to their parent. Once the
						// tutorial has ended, such a tap acts as an ActivePlane tap would.
						if(downObj.tag == "Tutorial"){
								downObj.transform.parent.SendMessage("SetTutorialCount");
								if(ts.endTutorialFlg){
										tutorialFlg = false;
										
										if(initFlag && !failFlag){
												StartCoroutine("Init");
										}else if(initFlag && failFlag){
												PlayerPrefs.SetInt("totalScore",totalScore);
												Application.LoadLevel("Fail");		
										}
									
					
									if(!initFlag && !cutinFlag){
										beamScale = beam.transform.localScale.x;
										Debug.Log("beam : " + beamScale);
										beam.GetComponent<AlphaScript>().enabled = false;
										robot.renderer.material = robot_on;
										ActivePlane.SetActive(false);
										StartCoroutine("BeamMove");
									}
								}
						}						
						
						
			
						//各ボタンに触れたときのマテリアル変化
						if(downObj.name == "PauseButton" && !tutorialFlg){
								pauseButton.renderer.material = pause_on;
						}
						if(downObj.name == "MenuButton"){
								menuButton.renderer.material = menu_on;
						}
						if(downObj.name == "RetryButton"){
								retryButton.renderer.material = retry_on;
						}
						if(downObj.name == "ContinueButton"){
								continueButton.renderer.material = continue_on;
						}
				}
			}
		
		}
			
			//ボタンを離したときのマテリアル変化
			if(Input.GetMouseButtonUp(0)){
					// Every button goes back to its off material on any release, before the
					// release target is checked.
					pauseButton.renderer.material = pause_off;
						menuButton.renderer.material = menu_off;
						retryButton.renderer.material = retry_off;
						continueButton.renderer.material = continue_off;
					
						Ray ray = uiCamera.ScreenPointToRay( Input.mousePosition );
						RaycastHit hit;
						if (Physics.Raycast(ray, out hit)) {
								
								if (hit.collider != null) {
										//upObjにタップしたオブジェクトネームを格納
										upObj = hit.transform.gameObject;
										Debug.Log("GetMouseButtonUp ==" + upObj.name);
										
										if(downObj != null && downObj.name == upObj.name){
												
												// Tapping the start cut-in plays its second clip,
												// re-enables ActivePlane and clears cutinFlag so the
												// next ActivePlane tap can fire. In the tutorial it
												// also opens the tutorial with the target count.
												if(upObj.name == "StageCutin"){
														//ActivePlane有効化
													stageStartCutin.GetComponent<Animation>().clip = starCutinAnimation[1];
													stageStartCutin.GetComponent<Animation>().Play ();
														ActivePlane.SetActive(true);
														moveFlag = false;
														cutinFlag = false;
													audioObj.SendMessage("SEPlay",7);
											
														Debug.Log("TutorialFlg Open");
														if(tutorialFlg){
																tutorialObj.SetActive(true);
																tutorialObj.SendMessage("setTarget",targetCount);
																tutorialObj.SendMessage("SetTutorialCount");
														}
												}

												//各ボタンのボタンアクション
												if(upObj.name == "PauseButton" && !tutorialFlg){
														if(!pauseFlag){
																pauseFlag = true;
																pauseObjects.SetActive(true);
																// Setting timeScale to 0 stalls the WaitForSeconds
																// steps in the coroutines until the game resumes.
																Time.timeScale = 0;
																beam.GetComponent<AlphaScript>().enabled = false;
														}else{
																PauseResume();
														}
												}
										
												if(upObj.name == "MenuButton"){
														// Leaving through Menu or Retry resets the streak.
														// It also restores timeScale, which is global and
														// would otherwise stay 0 in the loaded scene.
														PlayerPrefs.SetInt ("continuityCount", 0);
														Time.timeScale = 1;
														Handheld.StartActivityIndicator();
														Application.LoadLevel("Menu");
														audioObj.SendMessage("AudioStop");
														audioObj.SendMessage ("BGMPlay", 1);
														
												}
										
												if(upObj.name == "RetryButton"){
														PlayerPrefs.SetInt ("continuityCount", 0);
														Time.timeScale = 1;
														Handheld.StartActivityIndicator();
														Application.LoadLevel("Main");
														audioObj.SendMessage("AudioStop");
														audioObj.SendMessage ("BGMPlay", 2);
												}
										
												if(upObj.name == "ContinueButton"){
														PauseResume();
												}
										}
								}
						}
			}
			
	        // For a normal shot, when count equals move - 3 (for example 37 for a move of 40),
	        // SlowAnimation takes over the tween. normalFlag is cleared so this happens once.
	        if (normalFlag == true && beam.GetComponent<BeamScript>().count == (move - 3)) {
	            StartCoroutine("SlowAnimation");
	            normalFlag = false;
        	}
	        //射線の当たり判定をとる
	        if (judgeFlag == true && beam.GetComponent<BeamScript>().count >= move) {
	            // Clearing colliderFlag switches MonsterScript from its hit branch to its
	            // stop-the-beam branch.
	            judgeFlag = false;
	            StartCoroutine("Check");
	            beam.GetComponent<BeamScript>().colliderFlag = false;
	        }

	        //特殊アニメーション
	        if (specialFlag == true && beam.GetComponent<BeamScript>().count == 98) {
	            specialFlag = false;
	            StartCoroutine("SpecialAnimation");
	        }
	    }
	
		// UIScript's pause menu: false pauses as the PauseButton does, true resumes.
		void PauseStatus (bool running) {
				if (running) {
						PauseResume ();
				} else {
						pauseFlag = true;
						Time.timeScale = 0;
						beam.GetComponent<AlphaScript>().enabled = false;
				}
		}
	
	    private void PauseResume () {
				pauseObjects.SetActive(false);
				Time.timeScale = 1;
				pauseFlag = false;
		
				// AlphaScript is turned back on only if the beam has not been fired yet.
				if (moveFlag == true) {
						Debug.Log("moveFlagTrue");
				} else {
						Debug.Log("moveFlagFalse");
						beam.GetComponent<AlphaScript>().enabled = true;
				}
		}
		
	
		IEnumerator BeamMove () {
				
				
				// The beam scale is mapped to a 1 to 100 count, rounded by adding 0.5 and
				// truncating. For example, a scale of 2.4 gives 40.5 and a move of 40. The clamp
				// comes after the log, so the log can show an unclamped value.
				float scale = (beamScale / 6 * 100 + 0.5f);
				Debug.Log("Scale : " + scale);
				move = (int)scale;
				Debug.Log ("move : " + move);
				judgeFlag = true;
				moveFlag = true;
				
				if(move < 1){
					move = 1;
				}
				if(move > 100){
					move = 100;
				}
				//perfect判定
				if (targetCount == move) {
						Debug.Log("perfect");
						perfectFlag = true;
				}
				

				//特殊アニメーションフラグの有効化
				if (move == 100) {
						specialFlag = true;
				}
				yield return new WaitForSeconds(0.5f);
				audioObj.SendMessage ("SEPlay",8);
				//SE
				beamSprite.renderer.enabled = false;
				moveBeamSprite.renderer.enabled = true;
				if (perfectFlag == true) {
						// Monsters are 10 units apart, so the end x is 10 * move. A normal shot
						// tweens 8 units further over 7 seconds, and SlowAnimation later
						// re-targets it to the same point.
						iTween.MoveTo (beamParent, iTween.Hash ("x", (10 * move), "time", 7f, "easetype", iTween.EaseType.easeOutQuart));
						iTween.MoveTo (moveObject, iTween.Hash ("x", (10 * move), "time", 7f, "easetype", iTween.EaseType.easeOutQuart));
				}
		
				//射線のアニメーション special
				if (specialFlag == true) {
						iTween.MoveTo (beamParent, iTween.Hash ("x", (10 * move), "time", 7f, "easetype", iTween.EaseType.easeOutQuart));
						iTween.MoveTo (moveObject, iTween.Hash ("x", (10 * move), "time", 7f, "easetype", iTween.EaseType.easeOutQuart));
				}
		
				//射線のアニメーション　normal
				if (perfectFlag == false && specialFlag == false) {
						normalFlag = true;
						iTween.MoveTo (beamParent, iTween.Hash ("x", (10 * move + 8f), "time", 7f, "easetype", iTween.EaseType.easeOutQuart));
						iTween.MoveTo (moveObject, iTween.Hash ("x", (10 * move + 8f), "time", 7f, "easetype", iTween.EaseType.easeOutQuart));
				}
				
		}
		
		IEnumerator Check () {
				yield return new WaitForSeconds (1);
				
				if (perfectFlag == true) {
						StartCoroutine ("PerfectAnimation");
				}
		
				if (specialFlag == true) {
						 StartCoroutine ("SpecialAnimation");
				}
		
				if (normalFlag == true) {
						Debug.Log ("Normal");
						yield return new WaitForSeconds (0.5f);
						StartCoroutine ("ClearCheck");
				}
		}
		
		IEnumerator PerfectAnimation () {
				// The zero-second wait only defers ClearCheck by a frame.
				yield return new WaitForSeconds (0);
			StartCoroutine ("ClearCheck");
		}
		
		IEnumerator SpecialAnimation () {
				// Stops the 7-second tweens, then steps the beam and camera 10 units four times,
				// 1.2 seconds apart. After that it triggers the highway's Explosion and hides the
				// moving beam sprite.
				iTween.Stop (beamParent);
				iTween.Stop (moveObject);
				yield return new WaitForSeconds (1);
				moveBeamSprite.SendMessage ("StepAnimation");
				beamParent.transform.Translate (10, 0, 0);
				moveObject.transform.Translate (10, 0, 0);
				yield return new WaitForSeconds (1.2f);
				beamParent.transform.Translate (10, 0, 0);
				moveObject.transform.Translate (10, 0, 0);
				yield return new WaitForSeconds (1.2f);
				beamParent.transform.Translate (10, 0, 0);
				moveObject.transform.Translate (10, 0, 0);
				yield return new WaitForSeconds (1.2f);
				beamParent.transform.Translate (10, 0, 0);
				moveObject.transform.Translate (10, 0, 0);
				yield return new WaitForSeconds (1.2f);
				moveObject.transform.Translate (0, 0, 0);
				highWayObject.SendMessage("Explosion");
				moveBeamSprite.renderer.enabled = false;
				yield return new WaitForSeconds (1);
				StartCoroutine ("ClearCheck");
		}
		
		IEnumerator SlowAnimation () {
				float waitTime = 3;
				Debug.Log ("SlowMostion");
				iTween.Stop (beamParent);
				iTween.Stop (moveObject);
				// Replaces the fast tween with a 3-second easeOutQuad to the same end x.
				// ClearCheck waits for it to finish.
				iTween.MoveTo (beamParent, iTween.Hash ("x", (move * 10 + 8), "time", waitTime, "easetype", iTween.EaseType.easeOutQuad));
				iTween.MoveTo (moveObject, iTween.Hash ("x", (move * 10 + 8), "time", waitTime, "easetype", iTween.EaseType.easeOutQuad));
				yield return new WaitForSeconds (waitTime);
				StartCoroutine ("ClearCheck");
		}
		
		IEnumerator ClearCheck () {
				// The gap between kill count and target becomes the result. A gap beyond the
				// tolerance becomes 100, which means a miss. For example, with target 40 and
				// tolerance 15, 50 kills give 10, while 60 kills give 100.
				int killcount = beam.GetComponent<BeamScript>().count;
				_scoreManager.CutinKill (killcount);
				int result = targetCount - killcount;
				result = Mathf.Abs (result);

				if (result > torerance) {
						result = 100;
				}

				StartCoroutine ("AddScore", result);

				yield return new WaitForSeconds (0);
		}
	
		IEnumerator AddScore (int cutinNumber) {
				Debug.Log("CutinNumber : " + cutinNumber);
				yield return new WaitForSeconds (0.5f);
				// The score is 1000 minus 10 per unit of gap. A gap of 10 gives 900, and a miss
				// gives 0. A perfect gap of 0 adds a 1000 bonus for 2000, and a gap of 1 is raised
				// to 1000.
				int addReportScore = 1000 - ((cutinNumber * 10));
				
				if (cutinNumber == 100) {
						missCutin.SetActive (true);
			audioObj.SendMessage("SEPlay",3);
						// A miss sets failFlag but not cutinFlag. The next ActivePlane tap then
						// loads Fail.
						failFlag = true;
				}else if(cutinNumber == 0){
					addReportScore += 1000;
						perfetctRobotCutin.SetActive (true);
						audioObj.SendMessage("SEPlay",5);
						yield return new WaitForSeconds(roboCutin.length + 0.5f);
						perfetctRobotCutin.SetActive(false);
						perfectCutin.SetActive (true);
						audioObj.SendMessage("SEPlay",6);
						yield return new WaitForSeconds(0.01f);
						perfetctExplosion.renderer.enabled = true;
						perfetctExplosion.SendMessage("SpriteAnimatin");
						moveBeamSprite.renderer.enabled = false;

						cutinFlag = true;
				} else {
						audioObj.SendMessage("SEPlay",4);
						suscessCutin.SetActive (true);
						if(cutinNumber == 1){
							addReportScore = 1000;
						}
						cutinFlag = true;
				}

				// Tutorial results are shown but not added to the total.
				if(!tutorialFlg){
						totalScore += addReportScore;
						_scoreManager.TotalScoreSetting (totalScore);
				}
				_scoreManager.CutinKillSetting (addReportScore);
				yield return new WaitForSeconds (0.5f);
				initFlag = true;
		
				ActivePlane.SetActive (true);
				if(tutorialFlg){
						tutorialObj.SendMessage("SetTutorialCount");
				}else{
						// Init compares this incremented value with MaxStage, so the Clear scene
						// loads once the stage just finished was MaxStage - 1.
						StageNumber++;
				}
		}
		
		IEnumerator Init () {
				// Reaching the last stage saves the score and lengthens the clear streak that
				// Start turns into bonus points.
				if (StageNumber == MaxStage) {
						PlayerPrefs.SetInt ("totalScore", totalScore);
						int continuityCount = PlayerPrefs.GetInt ("continuityCount");
						PlayerPrefs.SetInt ("continuityCount", (continuityCount + 1));
						Application.LoadLevel("Clear");
						yield break;
				}
				iTween.Stop (beamParent);
				iTween.Stop (moveObject);
				initFlag = false;
				perfectCutin.SetActive (false);
				perfetctRobotCutin.SetActive (false);
				suscessCutin.SetActive (false);
				missCutin.SetActive (false);
		
				move=0;
				torerance = 0;
		
				// The new target is set before StartSetUp so that the tolerance range is computed
				// from it. The old monsters are destroyed before new ones spawn.
				StartCutin ();
				TargetSetting ();
				robot.renderer.material = robot_off;
				yield return new WaitForSeconds (0.3f);
				InitKaiju ();
				StartSetUp ();

		
				// The beam and camera go back to their saved start positions. After that, the
				// beam's collider flag and the pulsing script are re-armed for the next shot.
				beamParent.transform.position = beamPos;
				moveObject.transform.position = cameraPos;
				moveObject.BroadcastMessage("InitPosition");
				beam.SendMessage ("InitBeam");
				
				beamSprite.renderer.enabled = true;
				moveBeamSprite.renderer.enabled = false;
				perfetctExplosion.renderer.enabled = false;

				beam.GetComponent<AlphaScript>().enabled = true;
				beam.GetComponent<BeamScript>().colliderFlag = true;
		
				normalFlag = false;
				perfectFlag = false;
				specialFlag = false;
				moveFlag = false;
		}
		
		void InitKaiju () {
				
				// Calls Destroy on every slot of CreateMonster, including empty slots and monsters
				// MonsterScript has already destroyed.
				foreach (GameObject monster in CreateMonster)
				{
						Destroy(monster);
				}

				Destroy(highWayObject);
				
		}
		
	}

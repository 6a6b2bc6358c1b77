/*
 * Writes the game manager's numbers into TextMesh slots. The stored target must be set first,
 * because the tolerance range is computed from it.
 */
using UnityEngine;

public class ScoreManagerScript : MonoBehaviour {
	//ゲーム時にかかる数字
	public GameObject[] StartNumbers;
	
	//メインスコア
	public GameObject[] MainNumbers;
	
	//各カットイン
	public GameObject[] MissCutinNumbers;
	public GameObject[] SuccessCutinNumbers;
	public GameObject[] PerfectCutinNumbers;
	
	public bool mainCountFlag;
	
	//計算用
	Material cutinKillOne;
	Material cutinKillTen;
	Material cutinKillHundred;
	
	int killCount;
	int targetCount;
	int tolerance;
	// Basic function
	
	void Awake () {
	
	}
	
	void Start () {
	
	}
	
	// 累計スコアのセット
	public void TotalScoreSetting (int getTotalScore) {
			// MainNumbers slot 0 shows the total, which is also saved to PlayerPrefs on every
			// update.
			MainNumbers[0].GetComponent<TextMesh>().text = getTotalScore.ToString();
			PlayerPrefs.SetInt("totalScore",getTotalScore);
	}
	
	//ターゲットカウントのセット
	public void TargetCountSettings (int getTargetCount) {
			targetCount = getTargetCount;
			StartNumbers[0].GetComponent<TextMesh>().text = getTargetCount.ToString();
			MainNumbers[4].GetComponent<TextMesh>().text = getTargetCount.ToString();
	}
	
	// 許容範囲のセット
	public void ToleranceSetting (int getTolerance) {
			int min = 0;
			int max = 0;
			// The range is clamped to 1 to 100. For example, target 20 with tolerance 30 shows 1
			// to 50, and target 90 shows 60 to 100.
			min = targetCount - getTolerance;
			max = targetCount + getTolerance;
			if(min <= 0 ){
				min = 1;
			}
		
			if(max >= 100){
				max = 100;
			}
			StartNumbers[1].GetComponent<TextMesh>().text = min.ToString();
			MainNumbers[2].GetComponent<TextMesh>().text = min.ToString();
		
			StartNumbers[2].GetComponent<TextMesh>().text = max.ToString();
			MainNumbers[3].GetComponent<TextMesh>().text = max.ToString();
	}

	// 今回のステージでkillされた数(カットイン)にスコアセット
	public void CutinKill (int getKillScore) {
			MissCutinNumbers[0].GetComponent<TextMesh>().text = getKillScore.ToString();
			SuccessCutinNumbers[0].GetComponent<TextMesh>().text = getKillScore.ToString();
			PerfectCutinNumbers[0].GetComponent<TextMesh>().text = getKillScore.ToString();
	}
	
	// 加算されたスコアのセット
	public void CutinKillSetting (int getAddScore) {
			// A miss scores 0, so this update is skipped and the success and perfect slots keep
			// their earlier values.
			if(getAddScore > 0){
					SuccessCutinNumbers[1].GetComponent<TextMesh>().text = getAddScore.ToString();
					PerfectCutinNumbers[1].GetComponent<TextMesh>().text = getAddScore.ToString();
			}
	}
	
}

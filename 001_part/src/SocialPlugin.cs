/*
 * Wraps Unity's Social API. SessionSocial authenticates the local user and, on success, loads
 * achievements and logs their count. Two methods load one fixed leaderboard and write the local
 * user's rank or score value into a TextMesh once loading finishes. Others open the built-in
 * leaderboard UI and report a score.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;


public class SocialPlugin : MonoBehaviour {
	static Action<bool> p;
		
	void Start () {
	
	}

    public void SessionSocial()
    {
        // Authentication finishes asynchronously through ProccesAuthentication.
        Social.localUser.Authenticate(ProccesAuthentication);
    }

    //ローカルプレイヤーのサインインが完了したら呼び出す関数
    private void ProccesAuthentication(bool success)
    {
        if (success)
        {
            // ログイン成功
            Debug.Log("OK");

            // 実績を取得する
            Social.LoadAchievements(ProcessLoadedAchievements);
        }
    }

    //Ranking の順位を得る
    public  void ShowTopRanking(TextMesh TopScore)
    {
        String myScores=null;
        Debug.Log("getScore");
        ILeaderboard board = Social.CreateLeaderboard();
        board.id = "ATTACKONKAIJURanking";//自分のスコアを調査するリードボードのID
        // The text is set in this callback, after ShowTopRanking has already returned.
        board.LoadScores(result =>
        {
			myScores=board.localUserScore.rank.ToString();
            Debug.Log("MyRanking" + myScores);
            TopScore.text=myScores;
        });
       
    }

    //スコアボードのデータを得る
	public  void getRankingScore(TextMesh TopScore)
	{
		String myScores=null;
		Debug.Log("getScore");
		ILeaderboard board = Social.CreateLeaderboard();
		board.id = "ATTACKONKAIJURanking";//自分のスコアを調査するリードボードのID
		board.LoadScores(result =>
		{
			// Same query as ShowTopRanking, but it shows the score value instead of the rank.
			myScores=board.localUserScore.value.ToString();
			Debug.Log("MyRanking" + myScores);
			TopScore.text=myScores;
		});
		
	}
    /*
     * Unityで用意されているリードボードを表示する
     */
    public void  ShowLeaderBoradUI() 
    {
        Social.ShowLeaderboardUI();
    }

    //このアプリの実績を取得する
    void ProcessLoadedAchievements(IAchievement[] achievements)
    {
        // An empty array is only logged as an error.
        if (achievements.Length == 0)
        {
            Debug.Log("エラー：Achievementsは見つかりませんでした。");
        }
        else
        {
            Debug.Log("取得：" + achievements.Length + " achievements");
        }
    }

    /**
     * GameCenterへのスコアの送信を行う
     * getScore：スコア（Long型）
     * getBoardID：送信したいリードボードのID（String型）
     */
    public  void ReportScore(long getScore, String getBoardID)
    {
        // The outcome of the report is only logged.
        Social.ReportScore(getScore, getBoardID, success =>
        {
            Debug.Log(success ? "Report score successfully" : "Faild to report score");
        });
    }    

}

using UnityEngine;

/// <summary>
/// Lives on from the Main scene: holds the sound choice between scenes and reaches the leaderboard.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance = null;
	public bool soundOn = true;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
		else if(instance != this)
		{
			Destroy(gameObject);
		}
	}

	public void ReportScore(int score){
		Social.ReportScore (score, "YOUR_LEADERBOARD_ID", (bool success) => {
			Debug.Log ("Score " + score + " reported: " + success);
		});
	}

	public void ShowLeaderBoard(){
		Social.ShowLeaderboardUI ();
	}
}

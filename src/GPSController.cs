/*
 * Activates Google Play Games as Unity's Social backend on Start. Scores go to a single
 * leaderboard, and only when the local user is signed in; the report callback ignores its result.
 * ShowLeaderboard opens that leaderboard's UI.
 */
using UnityEngine;
using GooglePlayGames;

public class GPSController : MonoBehaviour
{

	public const string leaderboard_best_circle_ever_in_the_world = "YOUR_LEADERBOARD_ID";
	public const string package_name = "com.NordeRen.JumpCircleJump";

	void Start ()
	{
		PlayGamesPlatform.Activate ();
	}

	public void NewRecord (int score)
	{
		if (Social.localUser.authenticated)
			Social.ReportScore (score, leaderboard_best_circle_ever_in_the_world, (bool success) => {			
			});
	}


	public void ShowLeaderboard ()
	{
		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (leaderboard_best_circle_ever_in_the_world);
	}


}

/*
 * Runs one game session. It spawns the player, derives the score from this object's height, counts
 * games for ads, and handles death, respawn, pause and scene changes. GameOver stops the camera,
 * destroys the enemies, and either offers a paid respawn through GameUI or ends the run. Respawn
 * charges diamonds, picks a level row and sets AbleRespawn. Update then scrolls up until the
 * player can be placed, and a 3-2-1 countdown restarts camera movement and clears AbleGameOver.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GameControllerScript : MonoBehaviour
{

	public GameObject Player;
	public Text Score;
	public Text Timer;
	public Text RespawnScore;
	public Text RespawnDiamonds;
	public Text DiamondAmount;
	public Text BestScore;
	public Text LastScore;
	public bool AbleRespawn;
	public bool AbleGameOver;

	int _respawnAmount;
	int _score;
	int _scoreCorrector;
	float _lerpCounter;
	GameUI _gameUI;
	float _yPositionRespawnLevel;
	/// <summary>
	/// GameUI writes this field directly. Update copies it into Time.timeScale every frame, so any
	/// other assignment to Time.timeScale lasts only until the next Update.
	/// </summary>
	public float _timeScale;
	AudioSource _audioSource;

	void Start ()
	{
		_timeScale = 1f;
		_audioSource = GetComponent <AudioSource> ();
		_gameUI = GetComponent <GameUI> ();
		//Start the game
		Instantiate (Player, new Vector2 (0.0f, -9.8f), Quaternion.identity);
		//Setting score's corrector for aspect ratios
		switch (((float)Screen.width / Screen.height).ToString ("0.00")) {
		// ScoreWriter subtracts this corrector from the height. The cases follow the same aspect
		// ratios CameraScript uses for its starting placement.
		case "1.67":
			_scoreCorrector = -1;
			break;
		case "1.50":
			_scoreCorrector = 1;
			break;
		case "1.60":
			_scoreCorrector = 0;
			break;
		default:
			_scoreCorrector = -1;
			break;
		}
		//Counting amount of game for ads
		PlayerPrefs.SetInt ("AmounOfGames", PlayerPrefs.GetInt ("AmounOfGames") + 1);
	}

	void Update ()
	{
		//Writing score on UI and RespawnUI(its the same thing)
		ScoreWriter ();

		//Player is dead but still can respawn proccess
		if (AbleRespawn) {
			//Moving playerless camera to spawn player on level
			var newY = Mathf.Lerp (0.0f, 20f, _lerpCounter);
			// _lerpCounter grows by 0.1 per frame, so after 10 frames the Lerp is clamped at 20.
			// From then on the upward step is 20 units per second.
			_lerpCounter += 0.1f;
			transform.Translate (new Vector2 (transform.position.x, newY * Time.deltaTime));
			//When player can be spawned
			if (transform.position.y + 3f > _yPositionRespawnLevel) {
				AbleRespawn = false;
				StartTimer ();
				// AbleRespawn is cleared first, so this runs once. The player appears 4 units
				// below the chosen level row.
				Instantiate (Player, new Vector2 (0f, _yPositionRespawnLevel - 4), Quaternion.identity);
			}
		}
		Time.timeScale = _timeScale;
	}

	//Score
	void ScoreWriter ()
	{
		var nScore = "";
		// The score is the rounded height minus the corrector. For example, height 41.6 with
		// corrector -1 gives 43, and the loop spaces the digits out as "4 3 ".
		_score = Convert.ToInt32 (transform.position.y - _scoreCorrector);
		for (int i = 0; i < Convert.ToString (_score).Length; i++)
			nScore = nScore + Convert.ToString (_score) [i] + " ";
		Score.text = nScore;
		RespawnScore.text = nScore;
	}

	//Respawn timer
	void StartTimer ()
	{
		Timer.text = "3";
		Invoke ("DecrementTimer", 1f);
	}

	void DecrementTimer ()
	{
		// The countdown is stored in the Timer text itself. Each call parses the text, writes one
		// less and reschedules, so "3", "2" and "1" each show for 1 s before the text is cleared.
		if (Convert.ToInt32 (Timer.text) != 1) {
			Timer.text = (Convert.ToInt32 (Timer.text) - 1).ToString ();
			Invoke ("DecrementTimer", 1f);
		} else {
			Timer.text = string.Empty;
			// Movement restarts with 1.6 added to the maximum speed. Clearing AbleGameOver lets
			// CameraScript.UpSpeed keep raising the speed.
			GetComponent <CameraScript> ().StartMove (1.6f);
			AbleGameOver = false;
		}
	}

	//Score controlling
	public void SetScore ()
	{
		// Only a strictly higher score replaces the stored best and is sent to the leaderboard. A
		// tie shows the old best.
		if (PlayerPrefs.GetInt ("BestScore") < _score) {
			PlayerPrefs.SetInt ("BestScore", _score);
			BestScore.text = "New best score!";
			LastScore.text = "Score: " + _score.ToString ();
			GetComponent <GPSController> ().NewRecord (_score);
		} else {
			BestScore.text = "Best score: " + PlayerPrefs.GetInt ("BestScore").ToString ();
			LastScore.text = "Score: " + _score.ToString ();
		}
	}

	//GameOver
	public void GameOver ()
	{
		// While the respawn or game-over screen is up, the volume is lowered only when SoundState
		// is 1. Respawn restores full volume under the same condition.
		if (PlayerPrefs.GetInt ("SoundState") == 1) {
			_audioSource.volume = 0.1f;
		}
		//Stop
		GetComponent <CameraScript> ().StopMove ();
		//Enemies destroyer
		for (int i=0; i<GameObject.FindGameObjectsWithTag("Enemy").Length; i++)
			GameObject.FindGameObjectsWithTag ("Enemy") [i].GetComponent <EnemyScript> ().DestroyEnemy ();
		// This is set before the respawn choice, so the camera's UpSpeed chain stops while the
		// screens are shown.
		AbleGameOver = true;

		//Respawn/gameOver
		if (_respawnAmount == 0 && PlayerPrefs.GetInt ("Diamonds") >= 1 || _respawnAmount == 1 && PlayerPrefs.GetInt ("Diamonds") >= 3) {
			// The first respawn needs at least 1 diamond and the second needs at least 3. Once
			// _respawnAmount reaches 2, the run ends. DiamondAmount shows the price 2n+1, so "x1"
			// and then "x3".
			if (_respawnAmount < 2) {
				_gameUI.Respawn ();
				RespawnDiamonds.text = PlayerPrefs.GetInt ("Diamonds").ToString ();
				DiamondAmount.text = "x" + (_respawnAmount * 2 + 1).ToString ();
				_respawnAmount++;
			} else
				_gameUI.GameOver ();
		} else
			_gameUI.GameOver ();
	}

	//Respawn
	public void Respawn ()
	{
		int i = 0;
		if (PlayerPrefs.GetInt ("SoundState") == 1) {
			_audioSource.volume = 1f;
		}
		// GameOver has already incremented _respawnAmount, so the first respawn charges 1*2-1 = 1
		// diamond and the second charges 2*2-1 = 3, matching the price shown.
		PlayerPrefs.SetInt ("Diamonds", PlayerPrefs.GetInt ("Diamonds") - _respawnAmount * 2 + 1);
		_yPositionRespawnLevel = 0f;
		// Goes through the "Level" objects in FindGameObjectsWithTag order until it finds one
		// whose HasBrokenBlock is false. That level's y becomes the respawn height.
		do {
			_yPositionRespawnLevel = GameObject.FindGameObjectsWithTag ("Level") [i].transform.position.y;
			i++;
		} while (GameObject.FindGameObjectsWithTag ("Level") [i - 1].GetComponent <LevelScript> ().HasBrokenBlock);
		Time.timeScale = 1f;
		_gameUI.InGame ();
		AbleRespawn = true;
	}

	//Restart
	public void Restart ()
	{
		GetComponent <AdvertisingController> ().ShowInterstitial ();
		// Restart may show an interstitial first, then reloads scene 2. Home loads scene 1.
		Application.LoadLevel (2);
	}

	//Home
	public void Home ()
	{
		Application.LoadLevel (1);
	}

	//Pause/Continue
	public void Pause ()
	{
		// Pause uses a tiny non-zero scale rather than 0. Update applies it on the next frame.
		_timeScale = 0.000001f;
		_gameUI.Pause ();
	}

	public void Continue ()
	{
		_timeScale = 1f;
		_gameUI.InGame ();
	}

}		

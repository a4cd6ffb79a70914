/*
 * Switches the in-game canvases between the play, pause, respawn, game-over and instruction
 * screens by enabling one set and disabling the rest. It pauses or resumes by writing the
 * controller's _timeScale. On the respawn screen it offers a free continue only when a rewarded
 * video is loaded, and it falls through to game over after 5 s unless play has resumed. The
 * Control preference decides whether the on-screen controller canvas appears during play.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;

public class GameUI : MonoBehaviour
{

	public Canvas PlayGameCanvas;
	public Canvas GameOverCanvas;
	public Canvas RespawnCanvas;
	public Canvas PauseCanvas;
	public Canvas InstructionCanvas;
	public Canvas Controller;
	public GameObject DiamondTimer;
	public Button FreeContinue;
	public Image InstructionsImage;
	public Sprite TiltInstruction;
	public Sprite JoystickInstruction;

	GameControllerScript GC;

	void Start ()
	{
		GC = GetComponent <GameControllerScript> ();

		// A non-zero Instruction preference means the instruction screen still needs to be shown:
		// 1 selects the tilt image and 2 the joystick image. CloseInstruction resets the
		// preference to 0, so the screen stops appearing once it has been dismissed.
		if (PlayerPrefs.GetInt ("Instruction") == 0)
			InGame ();
		else
			Instruction ();
		
		if (PlayerPrefs.GetInt ("Control") == 1)
			Controller.enabled = true;
		else
			Controller.enabled = false;
	}

	void Update ()
	{
		// Escape only toggles pause from the play screen. On the respawn, game-over or instruction
		// screens it does nothing.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (PlayGameCanvas.enabled && !PauseCanvas.enabled) {
				GC._timeScale = 0.000001f;
				Pause ();
			} else if (PauseCanvas.enabled) {
				GC._timeScale = 1f;
				InGame ();
			}
		}
	}

	public void GameOver ()
	{
		// SetScore runs first, so the best and last score texts are filled in before the game-over
		// canvas appears.
		GC.SetScore ();
		PlayGameCanvas.enabled = false;
		GameOverCanvas.enabled = true;
		RespawnCanvas.enabled = false;
		Controller.enabled = false;
		PauseCanvas.enabled = false;
		InstructionCanvas.enabled = false;
		DiamondTimer.GetComponent <Animator> ().SetBool ("Calm", true);
		DiamondTimer.GetComponent <Animator> ().SetBool ("StartAnimation", false);
	}

	public void GameOverAfterRespawn ()
	{
		// This timed call ends the run only if the respawn screen is still up. If a paid respawn
		// or a finished video has already brought the play canvas back, it does nothing.
		if (RespawnCanvas.enabled && !PlayGameCanvas.enabled)
			GameOver ();
	}

	public void Respawn ()
	{
		PlayGameCanvas.enabled = false;
		GameOverCanvas.enabled = false;
		RespawnCanvas.enabled = true;
		Controller.enabled = false;
		PauseCanvas.enabled = false;
		InstructionCanvas.enabled = false;
		// The free-continue button is shown only when Appodeal has a video ready at the moment the
		// screen opens.
		FreeContinue.gameObject.SetActive (Appodeal.isLoaded (Appodeal.VIDEO));
		DiamondTimer.GetComponent <Animator> ().SetBool ("Calm", false);
		DiamondTimer.GetComponent <Animator> ().SetBool ("StartAnimation", true);
		Invoke ("GameOverAfterRespawn", 5f);
	}

	public void InGame ()
	{
		PlayGameCanvas.enabled = true;
		GameOverCanvas.enabled = false;
		RespawnCanvas.enabled = false;
		PauseCanvas.enabled = false;
		InstructionCanvas.enabled = false;
		if (PlayerPrefs.GetInt ("Control") == 1)
			Controller.enabled = true;
		else
			Controller.enabled = false;
		DiamondTimer.GetComponent <Animator> ().SetBool ("Calm", true);
		DiamondTimer.GetComponent <Animator> ().SetBool ("StartAnimation", false);
	}

	public void Pause ()
	{
		// The pause canvas is layered over the play canvas without hiding it. InGame hides the
		// pause canvas again.
		PauseCanvas.enabled = true;
	}

	public void Instruction ()
	{
		PlayGameCanvas.enabled = false;
		GameOverCanvas.enabled = false;
		RespawnCanvas.enabled = false;
		PauseCanvas.enabled = false;
		InstructionCanvas.enabled = true;
		GC._timeScale = 0.00001f;
		if (PlayerPrefs.GetInt ("Instruction") == 1)
			InstructionsImage.sprite = TiltInstruction;
		else if (PlayerPrefs.GetInt ("Instruction") == 2)
			InstructionsImage.sprite = JoystickInstruction;
	}

	public void CloseInstruction ()
	{
		GC._timeScale = 1f;
		PlayerPrefs.SetInt ("Instruction", 0);
		InGame ();
	}

}

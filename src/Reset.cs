/*
 * On a first run, when GameCounter is still 0 (PlayerPrefs' default for a missing key), seeds the
 * save. It sets 5 diamonds and locks skins 0 to 11, but unlocks and selects skin 0. It also sets
 * best score 0, sound on, tilt control and instruction 1, then bumps GameCounter so this runs
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Reset : MonoBehaviour
{

	void Start ()
	{
	    if (PlayerPrefs.GetInt("GameCounter") == 0)
	    {
            PlayerPrefs.SetInt("Diamonds", 5);
            for (int i = 0; i < 12; i++)
            {
                PlayerPrefs.SetInt("Skin " + i.ToString(), 0);
            }
            PlayerPrefs.SetInt("Skin " + 0, 1);
            PlayerPrefs.SetInt("SelectedSkin", 0);

            PlayerPrefs.SetInt("BestScore", 0);
            PlayerPrefs.SetInt("GameCounter", PlayerPrefs.GetInt("GameCounter") + 1);
            PlayerPrefs.SetInt("SoundState", 1);
            PlayerPrefs.SetInt("Instruction", 1);
            PlayerPrefs.SetInt("Control", 0);
        }
	}
}

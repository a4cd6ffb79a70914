/*
 * Menu button handlers. PlayGame loads scene index 2. Each control option saves the control mode
 * and instruction index to PlayerPrefs, greys its own button and whitens the other.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class MenuControllerScript : MonoBehaviour
{
    public void PlayGame()
    {
        Application.LoadLevel(2);
    }

    public void SetJoystickControl()
    {
        Debug.Log("Joystick");
        // The player script reads Control 1 as joystick input and 0 as tilt.
        PlayerPrefs.SetInt("Control", 1);
        PlayerPrefs.SetInt("Instruction", 2);
        GetComponent<MenuUI>().JoystickControlButton.color = new Color32(96, 96, 96, 255);
        GetComponent<MenuUI>().TiltControlButton.color = new Color32(255, 255, 255, 255);
    }

    public void SetTiltControl()
    {
        Debug.Log("Tilt");
        PlayerPrefs.SetInt("Control", 0);
        PlayerPrefs.SetInt("Instruction", 1);
        GetComponent<MenuUI>().TiltControlButton.color = new Color32(96, 96, 96, 255);
        GetComponent<MenuUI>().JoystickControlButton.color = new Color32(255, 255, 255, 255);
    }

}

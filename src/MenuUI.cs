/*
 * Switches between the main, settings and shop canvases by enabling one and disabling the other
 * two. At start it restores the control-button highlight from PlayerPrefs. It returns to the main
 * menu on Escape and spins the logo with device tilt.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuUI : MonoBehaviour
{
    public Canvas MainMenuCanvas;
    public Canvas SettingsCanvas;
    public Canvas ShopCanvas;
    public Image JoystickControlButton;
    public Image TiltControlButton;
    public GameObject Logo;

    public void MainMenu()
    {
        MainMenuCanvas.enabled = true;
        SettingsCanvas.enabled = false;
        ShopCanvas.enabled = false;
    }

    public void Settings()
    {
        SettingsCanvas.enabled = true;
        MainMenuCanvas.enabled = false;
        ShopCanvas.enabled = false;
    }

    public void Shop()
    {

        ShopCanvas.enabled = true;
        SettingsCanvas.enabled = false;
        MainMenuCanvas.enabled = false;
    }

    void Start()
    {
        MainMenu();
        // The saved control's button is greyed; a Control value other than 0 or 1 leaves the
        // colours untouched.
        if (PlayerPrefs.GetInt("Control") == 1)
        {
            TiltControlButton.color = new Color32(255, 255, 255, 255);
            JoystickControlButton.color = new Color32(96, 96, 96, 255);
        }
        else if (PlayerPrefs.GetInt("Control") == 0)
        {
            JoystickControlButton.color = new Color32(255, 255, 255, 255);
            TiltControlButton.color = new Color32(96, 96, 96, 255);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MainMenu();
        }
        // Rotation is -150 degrees per second per unit of tilt, e.g. acceleration.x 0.5 turns -75
        // degrees each second.
        Logo.transform.Rotate(0, 0, -Input.acceleration.x * 150 * Time.deltaTime);
    }
}

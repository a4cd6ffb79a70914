/*
 * Each frame activates Play Games and starts a sign-in whose result is ignored; after two seconds
 * it loads scene 1.
 */
using UnityEngine;
using GooglePlayGames;

public class SplashScript : MonoBehaviour
{
    void Update()
    {
        if (Time.time > 2)
        {
            Menu();
        }
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) => {
        });

    }

    private void Menu()
    {
        Application.LoadLevel(1);
    }
}

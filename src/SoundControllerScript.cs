/*
 * Keeps the sound setting in PlayerPrefs under SoundState, where 1 means on. Start applies it to
 * the icon and this AudioSource's volume. ChangeSoundState flips it, saves it and updates both.
 * Any value other than 1 counts as off, so toggling from it turns sound on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundControllerScript : MonoBehaviour
{
    public Sprite SoundOn;
    public Sprite SoundOff;
    public Image SoundImage;
    private AudioSource _audioSource;

    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
        if (PlayerPrefs.GetInt("SoundState") == 1)
        {
            SoundImage.sprite = SoundOn;
            _audioSource.volume = 1f;
        }
        else
        {
            SoundImage.sprite = SoundOff;
            _audioSource.volume = 0f;
        }
    }

    public void ChangeSoundState()
    {
        if (PlayerPrefs.GetInt("SoundState") == 1)
        {
            PlayerPrefs.SetInt("SoundState", 0);
            SoundImage.sprite = SoundOff;
            _audioSource.volume = 0f;
        }
        else
        {
            PlayerPrefs.SetInt("SoundState", 1);
            SoundImage.sprite = SoundOn;
            _audioSource.volume = 1f;
        }
    }
}

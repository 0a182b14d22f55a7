/*
 * Menu button handlers: both play buttons save 0 or 1 under the PlayerPrefs key NanDu, then load
 * build-index scene 2. The how-to-play panel opens and closes with a sound, and exit quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject howtoplaypanel;
    public AudioSource audioSource;
    public void InToGame()
    {
        PlayerPrefs.SetInt("NanDu", 0);
        SceneManager.LoadScene(2);
    }

    public void InToHardGame()
    {
        PlayerPrefs.SetInt("NanDu", 1);
        SceneManager.LoadScene(2);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void OpenView()
    {
        howtoplaypanel.SetActive(true);
        audioSource.Play();
    }

    public void CloseView()
    {
        howtoplaypanel.SetActive(false);
        audioSource.Play();
    }
}

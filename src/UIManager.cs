/*
 * Shows and hides the UI panels and sets KeyLock, which PlayerController checks before turning
 * arrow keys into kicks. Closing the setting or pause panel unlocks keys. The over panel locks
 * them, and nothing in this class unlocks them again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    // First Menu
    public Image MainMenu;
    public Image GameMenu;
    public Image SettingPanel;
    public Image PausePanel;
    public Image OverPanel;

    public Text LevelText;
    public bool KeyLock;

    public void OpenSettingPanel()
    {
        SettingPanel.gameObject.SetActive(true);
        KeyLock = true;
    }
    public void CloseSettingPanel()
    {
        SettingPanel.gameObject.SetActive(false);
        KeyLock = false;
    }
    public void OpenPausePanel()
    {
        PausePanel.gameObject.SetActive(true);
        KeyLock = true;
        // Only a timeScale of exactly 1 is paused, and ClosePausePanel resumes only from exactly
        // 0, so any other scale is left unchanged.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
        }
    }
    public void ClosePausePanel()
    {
        PausePanel.gameObject.SetActive(false);
        KeyLock = false;
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
    }
    public void OpenOverPanel()
    {
        OverPanel.gameObject.SetActive(true);
        KeyLock = true;
    }
    public void LevelUpStart()
    {
        LevelText.gameObject.SetActive(true);
        // Play with no name runs the Animation's default clip on LevelText.
        Animation Ani = LevelText.GetComponent<Animation>();
        Ani.Play();
    }
    public void OnWebsite(string URL)
    {
        Application.OpenURL(URL);
    }
}

/*
 * Start hides the game, setting, pause and over panels and caches the Animation. StartClip then
 * plays the start clip, locks the settings button and reveals the game panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainUI : MonoBehaviour
{
    public GameUI GUI;

    public Image GameUI;
    public Image SettingUI;
    public Image PauseUI;
    public Image OverUI;

    public Button SettingButton;

    Animation Ani;
    void Start()
    {
        Ani = GetComponent<Animation>();
        GameUI.gameObject.SetActive(false);
        SettingUI.gameObject.SetActive(false);
        PauseUI.gameObject.SetActive(false);
        OverUI.gameObject.SetActive(false);
    }
    public void ArrowClip()
    {
        Ani.Play("UI_Main_Menu_Arrow");
    }

    public void StartClip()
    {
        Ani.Play("UI_Main_Menu_Start");
        SettingButton.interactable = false;
        GameUI.gameObject.SetActive(true);
    }
    public void StartClipAnim()
    {
        // Deactivating its own object hides it and its children and stops this component's
        // updates.
        gameObject.SetActive(false);
    }
}

/*
 * Start caches the Animation that EndClip uses to play the game-menu end clip.
 */
using UnityEngine;

public class GameUI : MonoBehaviour
{
    public MainUI MUI;
    Animation Ani;

    void Start()
    {
        Ani = GetComponent<Animation>();
    }
    public void EndClip()
    {
        Ani.Play("UI_Game_Menu_End");
    }

}

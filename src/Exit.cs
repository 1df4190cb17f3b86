/*
 * Quitting takes two Escape presses within six seconds. The first press arms QUIT and schedules
 * QUIT_RE to clear it. The second calls Quit, which signs out of Play Games, removes the banner
 * and disables input before exiting.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class Exit : MonoBehaviour 
{
	public AdMobManager AMM;

    public EventSystem Touch;

    bool QUIT;

	void Update() 
	{
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
            if(QUIT == false)
            {
                QUIT = true;
                Invoke("QUIT_RE", 6); // 같은 버튼을 반복적으로 누른다면 계속 적용되서 앱 종료 불가.
            }
            else
            {
                Quit();
            }
		}
	}
    void QUIT_RE()
    {
        QUIT = false;
    }

	public void Quit()
	{
		OnLogOut();
		AMM.DestoryBanner();
        Touch.gameObject.SetActive(false);

		Application.Quit();
	}
    public void OnLogOut()
    {
        (Social.Active as PlayGamesPlatform)?.SignOut();
    }
}

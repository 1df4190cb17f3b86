using UnityEngine;

using UnityEngine.SocialPlatforms;

//GPGS
using GooglePlayGames;

public class BestScoreSystem : MonoBehaviour
{
    //GPGS 리더보드UI 출력
    public string leaderboard_id;
    public GameManager GM;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    //리더보드 점수 업데이트 메소드들
    //---------------------------------------------------------------------------------
    //업데이트 시작
    public void OnShowLeaderBoard()
    {
        //Activate Play Games
        PlayGamesPlatform.Activate();

        //Authenticate
        Social.localUser.Authenticate(AuthenticateHandler);
    }

    //인증 이후 AuthenticateHandler 실행
    public void AuthenticateHandler(bool isSuccess)
    {
        // A failed sign-in ends here, with no score sent and nothing logged.
        if (isSuccess)
        {
            Social.ReportScore(GM.BestScore, leaderboard_id, (bool success) =>
            {
                if (success)
                {
                    // The leaderboard opens only after the upload succeeds; a failed upload just
                    // logs.
                    PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard_id);
                    Debug.Log("Update Score Success!");
                }
                else
                {
                    Debug.Log("Update Score Fail.");
                }
            });
        }
    }
}

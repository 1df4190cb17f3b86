using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingSceneManager : MonoBehaviour
{
    public string SceneName;
    public FadeInOut LoadingFadeInOut;

    private void Start()
    {
        StartCoroutine(LoadScene());
    }

    private IEnumerator LoadScene()
    {
        // 다음프레임까지 기다림
        yield return null;

        AsyncOperation op = SceneManager.LoadSceneAsync(SceneName);

        // While activation is held, progress stops at 0.9 and isDone stays false until activation
        // is allowed.
        op.allowSceneActivation = false; // operation이 완료되어도 대기상태에 있게됨.

        bool OnceFadeOut = false; // 코루틴 한번만 실행시키기 위한 변수...(매프레임마다 돌아가므로)

        float timer = 0.0F; // 타이머 값

        while (!op.isDone) // op가 완료되지 않았을 때 실행
        {
            // 다음프레임까지 기다림
            yield return null;

            // The timer counts only after loading reaches 0.9. The fade starts 3 s after that, and
            // the scene activates at 4 s.
            if(op.progress >= 0.9F)
            {
                // 타이머를 증가시킴
                timer += Time.deltaTime;

                if(timer >= 3.0F) // 사실상 페이드 아웃 시작
                {
                    if (!OnceFadeOut)
                    {
                        // The flag keeps the fade-out from restarting on each later frame.
                        OnceFadeOut = true;
                        LoadingFadeInOut.StartFadeOutAnim();
                    }

                    if (timer >= 4.0F)
                    {
                        op.allowSceneActivation = true; // 씬이동 시키기...
                        timer = 0;
                    }
                }
            }
        }

    }
}

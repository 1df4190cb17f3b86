using UnityEngine;

public class FadeInOut : MonoBehaviour
{
    Animation Ani;

    void Start()
    {
        Ani = GetComponent<Animation>();
    }
    public void StartFadeOutAnim()
    {
        // 로딩 화면을 서서히 가리는 클립
        Ani.Play("FadeOut");
    }
}

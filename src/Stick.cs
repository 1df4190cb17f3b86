using UnityEngine;

public class Stick : MonoBehaviour
{
    public Pilar ParentPilar;
    public GameManager GM;

    void Start()
    {
        ParentPilar = gameObject.transform.parent.gameObject.GetComponent<Pilar>(); // 자신의 부모로 설정된 Pilar 위치 저장
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
    }
    /// <summary>
    /// This fires on every physics step while the player overlaps, so GameOver can be called
    /// repeatedly until the pillar's OverLock is set.
    /// </summary>
    private void OnTriggerStay(Collider col)
    {
        if(col.CompareTag("Player") && ParentPilar.OverLock == false) // 스틱 통과하려 할 시 무조건 Game Over
        {
            GM.GameOver();
        }
    }
}

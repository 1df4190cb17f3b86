/*
 * Runs one pillar through a repeating cycle. Start caches six named children plus the shared
 * GameManager and player, then StartRandomStick picks which child to show, using roll history kept
 * on GameManager. A weapon hit during a kick launches the pillar sideways. After 0.6 seconds
 * Update puts it back at a fixed spawn point and rolls again. OverLock stays true through the
 * flight, so Stick does not end the game.
 */
using UnityEngine;

public class Pilar : MonoBehaviour
{
    private Rigidbody rb;
    private BoxCollider coll;

    public GameManager GM;
    public GameObject Player;
    public PlayerController PC;
    private GameObject RStick;
    private GameObject LStick;
    private GameObject RCoin;
    private GameObject LCoin;
    private GameObject rHpPortion;
    private GameObject lHpPortion;

    public bool LeftKick;
    public bool RightKick;
    private float KickTime; // 킥 타임 측정
    public bool OverLock; // 해당 주기둥이 킥에 의해 박살난 상태인지 확인

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        coll = GetComponent<BoxCollider>();

        // 투명 스틱 정보 등록
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();

        Player = GameObject.Find("Player");
        PC = GameObject.Find("Player").GetComponent<PlayerController>();
        // transform.Find returns null when no child has that name, so the .gameObject access
        // throws; all six named children must exist.
        RStick = transform.Find("Right Stick").gameObject;
        LStick = transform.Find("Left Stick").gameObject;
        RCoin = transform.Find("Right Coin").gameObject;
        LCoin = transform.Find("Left Coin").gameObject;
        rHpPortion = transform.Find("Right HP Portion").gameObject;
        lHpPortion = transform.Find("Left HP Portion").gameObject;
        
        StartRandomStick();
    }

    void Update()
    {
        if (RightKick) // 킥에 의해 발사됨.
        {
            // Kick Physics
            rb.AddForce(GM.KickPower, 0, 0, ForceMode.Impulse);
            transform.Rotate(new Vector3(1, 1, 1) * 200 * Time.deltaTime);
            KickTime += Time.deltaTime;
        }
        else if(LeftKick)
        {
            rb.AddForce(-GM.KickPower, 0, 0, ForceMode.Impulse);
            transform.Rotate(new Vector3(1, 1, 1) * 200 * Time.deltaTime);
            KickTime += Time.deltaTime;
        }

        // KickTime only advances in the two kick branches, so this reset runs only after a launch.
        if(KickTime >= 0.6f)
        {
            // 재생 종료 시 초기화
            OverLock = false;
            LeftKick = false;
            RightKick = false;
            KickTime = 0;

            transform.position = new Vector3(6, 12, -6);
            transform.rotation = Quaternion.identity;
            // Freezing x, z and rotation leaves the body free to move only along y.
            rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

            RStick.SetActive(false);
            LStick.SetActive(false);
            RCoin.SetActive(false);
            LCoin.SetActive(false);
            rHpPortion.SetActive(false);
            lHpPortion.SetActive(false);

            coll.isTrigger = false;

            StartRandomStick();
        }
    }

    // 랜덤 스틱 관련
    public void StartRandomStick()
    {
        // When FreeSpawn is set, this pillar shows nothing and BackStickType is left unchanged.
        // Clearing the flag below limits that to one roll.
        if (GM.FreeSpawn == false)
        {
            // With int arguments the maximum is excluded, so StickType is 0 (nothing), 1 (right
            // children) or 2 (left children).
            GM.StickType = Random.Range(0, 3);

            if (GM.CoinSpawn == false && GM.PortionSpawn == false)
            {
                // The side used last time repeats only if a second roll gives 0, a one-in-three
                // chance. Otherwise the pillar stays empty. For example, BackStickType 1,
                // StickType 1 and OtherStickType 2 set StickType to 0, so the next pillar rolls
                // freely.
                if(GM.BackStickType == 1 && GM.StickType == 1)
                {
                    GM.OtherStickType = Random.Range(0, 3);

                    if(GM.OtherStickType == 0)
                    {
                        RStick.SetActive(true);
                    }
                    else
                    {
                        GM.StickType = 0;
                    }
                }
                else if(GM.BackStickType == 2 && GM.StickType == 2)
                {
                    GM.OtherStickType = Random.Range(0, 3);

                    if (GM.OtherStickType == 0)
                    {
                        LStick.SetActive(true);
                    }
                    else
                    {
                        GM.StickType = 0;
                    }
                }
                else if(GM.BackStickType == 1 || GM.BackStickType == 2)
                {
                    GM.StickType = 0;
                }
                else
                {
                    if (GM.StickType == 1)
                    {
                        // 오른팔 Stick
                        RStick.SetActive(true);
                    }
                    else if (GM.StickType == 2)
                    {
                        // 왼팔 Stick
                        LStick.SetActive(true);
                    }
                }
            }
            else if(GM.CoinSpawn == true) // 코인 스폰조건 활성화
            {
                // CoinSpawn is checked before PortionSpawn, so a coin wins when both are set. A
                // roll of 0 places no coin but still uses up the request.
                if (GM.StickType == 1)
                {
                    // 오른팔 Coin
                    RCoin.SetActive(true);
                } 
                else if (GM.StickType == 2)
                {
                    // 왼팔 Coin
                    LCoin.SetActive(true);
                }
                GM.CoinSpawn = false;
            }
            else if(GM.PortionSpawn == true)
            {
                if (GM.StickType == 1) 
                {
                    // 오른팔 회복 물약
                    rHpPortion.SetActive(true);
                } 
                else if (GM.StickType == 2)
                {
                    // 왼팔 회복 물약
                    lHpPortion.SetActive(true);
                }
                GM.PortionSpawn = false;
            }
            // The adjusted type is stored, so a coin or potion on a side counts as that side for
            // the next pillar's stick rule.
            GM.BackStickType = GM.StickType;
        }
        GM.FreeSpawn = false;
    }

    // 킥에 의한 충돌 확인
    // 충돌 여부 확인
    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Weapon") && PC.Kicking) // Weapon 태그 && PC.Kicking 상태를 하며 발차기 상태(제자리X)일 때만 적용.
        {
            rb.constraints = RigidbodyConstraints.None;
            OverLock = true;
            // With the trigger on, the flying pillar passes through other colliders. Update turns
            // it off again at reset.
            coll.isTrigger = true;
            // Clearing Kicking limits one kick to a single pillar hit.
            PC.Kicking = false;
            
            // Exact float comparison works because PlayerController sets x to exactly these
            // fields. A player standing at RightPosition sends the pillar toward negative x.
            if(Player.transform.position.x == PC.RightPosition) // Player가 오른쪽 발바닥에 있을 시
            {
                LeftKick = true;
            }
            else if(Player.transform.position.x == PC.LeftPosition) // Player가 왼쪽 발바닥에 있을 시
            {
                RightKick = true;
            }
            // Life, score and LifeCount are awarded at impact, not when the flight ends.
            GM.LifeGauge += GM.LifePlus; // 생명 추가
            GM.Score += GM.KickScorePlus; // 점수 추가
            GM.LifeCount++;
        }
    }
}

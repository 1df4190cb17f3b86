/*
 * Runs a pillar game through three states. Start resets to READY and loads best score, coins and
 * options through DataManager. While READY, Update builds MaxPillar pillars and then switches to
 * START. In START, after the player's first tap, it drains LifeGauge, times the run and levels up,
 * which speeds the drain and notifies the UI, player and environment. GameOver runs once from
 * START: it silences audio, shows the over panel, adds a survival bonus and saves coins and best
 * score.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    [Header("Game Objects")]
    [Space(10)]
    public List<GameObject> PillarList = new List<GameObject>();

    [Header("Game States")]
    [Space(10)]
    [SerializeField]
    private State GameState;
    /// <summary>
    /// States only move forward: GameStart accepts only READY, GameOver accepts only START, and
    /// GameReady resets to READY.
    /// </summary>
    private enum State { READY, START, OVER }

    public GameObject WhitePillar;
    public GameObject BlackPillar;
    public GameObject ParentPillar;
    public GameObject Player;

    [Space(10)]
    [Header("Game Event")]
    public GameObject SGLeft;
    public GameObject SGRight;

    [Header("Game Setting Variables")]
    [Space(10)]
    public int MaxPillar;
    public float KickPower;
    public float SpawnTime;
    public int ItemLevel;

    [Space(10)]
    [Header("Game Variables")]
    public int Score;
    public int BestScore;
    public float MaxLife;
    public float LifeGauge;
    public float LifeTime;       // 라이프 게이지의 증감 시간 (10초동안 진행,... 20초, 30초)
    public int LifeLevel;       // 라이프 게이지의 증감 속도를 조절하는 LV
    public float mValue;         // 라이프 게이지의 증감 값
    public float LifePlus;      // 먹으면 올라가는 라이프 값

    [Space(10)]
    public AudioSource GameOverEffectSound;

    [Space(10)]
    public int LifeCount;       // 디버그용 카운트( 현재 스코어 )
    public int LifeCounts;      // 최대 카운트( LifeLevel 이 올라갈 때마다 설정된 값만큼 증가 )
    public int LifeCountPlus;   // LifeLevel 이 올라갈 경우 LifeCount 에 더해질 값
    public int CoinScorePlus;   // 코인 인식했을 때 올라가는 점수값
    public int KickScorePlus;   // 발판 인식했을 때 올라가는 점수값

    [Space(10)]
    public bool Spawn;
    public bool FreeSpawn;
    public bool CoinSpawn;
    public bool PortionSpawn;

    [Header("Pillar Variables")]
    [Space(10)]
    // 생성되는 계단의 색상을 결정하는 카운트 (0 or 1 --> WhitePillar or BlackPillar)
    public int SpawnCount;

    // 생성되는 계단의 모양을 결정하게 되는 카운트 (0~4 --> T, Z, I, O, L)
    public int StickType;
    public int BackStickType;
    public int OtherStickType;

    [Header("Player Info")]
    [Space(10)]
    public int Coin; // 코인게임머니
    public int pCoin; // 플레이어 코인

    [Space(10)]
    [Header("Manager Scripts")]
    public PlayerController PC;
    public OptionManager OM;
    public UIManager UIM;
    public DataManager DM;
    public EnviromentManager EM;
    public MainUI MUI;
    public GameUI GUI;

    [Space(10)]
    [Header("UI")]
    public Image HPbar;
    public Text CountText;

    [Space(10)]
    [Header("Dev Info")]
    public string GameVer;
    public Text VerText;

    /// <summary>
    /// Alternates between 0 and 1 to pick a white or black pillar, unlike SpawnCount, which keeps
    /// growing.
    /// </summary>
    private int ColorCount;
    /// <summary>
    /// Height of the next pillar; starting at 2 and rising 1 per pillar puts pillar n at y = 2 + n.
    /// </summary>
    private float SpawnPositionY;

    #region Event Functions
    private void Awake() // Start 전에 실행
    {
        // Awake runs before any Start, so the version label is set before the first frame.
        VerText.text = GameVer;
    }
    private void Start()
    {
        GameReady();

        DM.BestScoreLoad();
        DM.CoinLoad();
        DM.OptionLoad();
    }

    private void Update()
    {
        // Each SpawnPillar call adds at most one pillar and does nothing once ParentPillar holds
        // MaxPillar children, so the whole stack is built in the first READY frame.
        for (int i = 0; i < MaxPillar; i++)
        {
            SpawnPillar();
        }

        // Once the stack is full while READY, play begins.
        if (ParentPillar.transform.childCount >= MaxPillar && GameState == State.READY)
        {
            GameStart();
        }

        if (GameState == State.OVER)
        {
            PC.PermitKick = false;
        }

        if (GameState == State.START && PC.StartTap)
        {
            // At zero or below the run ends; otherwise the gauge drains mValue per second, e.g. 5
            // per second is about 0.083 per frame at 60 fps.
            if (LifeGauge <= 0)
            {
                GameOver();
            }
            else
            {
                LifeGauge -= (mValue * Time.deltaTime);
                LifeTime += Time.deltaTime;
            }

            // Clamped so the bar never shows more than full.
            if (LifeGauge > MaxLife)
            {
                LifeGauge = MaxLife;
            }

            // Fill fraction, e.g. 30 of 100 gives 0.3.
            HPbar.fillAmount = LifeGauge / MaxLife;

            // The threshold grows by LifeCountPlus each level, so with 10 and 10 levels come at
            // counts 10, 20, 30. The drain compounds 1.5% per level, about 1.16 times after 10
            // levels.
            if (LifeCount >= LifeCounts)
            {
                LifeLevel += 1;
                LifeCounts += LifeCountPlus;

                mValue *= 1.015f;
                LifePlus *= 1.01f;

                UIM.LevelUpStart();
                PC.PitchUpBGM();
                EM.SkyOffsetUp();

                if (LifeLevel >= ItemLevel)
                {
                    // The integer Random.Range excludes its max, so this returns 0 to 3: a coin 1
                    // time in 4, a potion 3 times in 4. The flag is not cleared here.
                    int RDnum = Random.Range(0, 4);

                    if (RDnum == 0)
                    {
                        CoinSpawn = true;
                    }
                    else
                    {
                        PortionSpawn = true;
                    }
                }
            }
        }

        if (GameState == State.START)
        {
            CountText.text = LifeCount.ToString();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            ReloadScene();
        }

        // PlayerPrefs is flushed every frame, including any option changes made since the last
        // frame.
        DM.DataSave();
    }
    #endregion

    #region Core Game Logic
    private void SpawnPillar()
    {
        // Unity's object bool check: both prefabs must be assigned.
        if (WhitePillar && BlackPillar)
        {
            if (ParentPillar.transform.childCount < MaxPillar && GameState == State.READY)
            {
                if (ColorCount == 0)
                {
                    // Only Y varies; x 6 and z -6 are fixed for every pillar.
                    GameObject white = Instantiate(WhitePillar, new Vector3(6, SpawnPositionY, -6), Quaternion.identity);
                    white.transform.SetParent(ParentPillar.transform);
                    PillarList.Add(white);
                    ColorCount = 1;
                }
                else if (ColorCount == 1)
                {
                    GameObject black = Instantiate(BlackPillar, new Vector3(6, SpawnPositionY, -6), Quaternion.identity);
                    black.transform.SetParent(ParentPillar.transform);
                    PillarList.Add(black);
                    ColorCount = 0;
                }

                SpawnCount += 1;
                SpawnPositionY += 1;
                Spawn = true;
            }
        }
    }
    #endregion

    #region Game State Logic
    public void GameReady()
    {
        GameState = State.READY;
        Spawn = true;
        FreeSpawn = true;
        SpawnCount = 0;
        ColorCount = 0;
        // Matches the first pillar's height described on SpawnPositionY.
        SpawnPositionY = 2;
    }

    public void GameStart()
    {
        if (GameState == State.READY)
        {
            GameState = State.START;
            PC.PermitKick = true;
        }
    }

    public void GameOver()
    {
        // The guard keeps the end-of-run effects and saves from running more than once.
        if (GameState == State.START)
        {
            GameState = State.OVER;

            PC.PermitKick = false;

            PC.BGM.Stop();

            PC.KickEffectSound.Stop();
            PC.CoinEffectSound.Stop();
            GameOverEffectSound.Play();

            PC.OverIdle();
            // The MeshRenderer's gameObject is Player itself, so this deactivates the whole Player
            // object.
            Player.GetComponent<MeshRenderer>().gameObject.SetActive(false);
            Player.GetComponent<Collider>().isTrigger = true;

            // UI
            GUI.EndClip();
            UIM.ClosePausePanel();
            UIM.CloseSettingPanel();
            UIM.OpenOverPanel();

            // Bonus for whole seconds survived, e.g. LifeTime 12.7 gives 12 × 10 = 120.
            Score += ((int)LifeTime * 10);
            // Coins picked up this run are added to the stored total, which is saved next.
            pCoin += Coin; // 먹은 코인만큼 플레이어 코인 증가

            DM.CoinSave(pCoin);

            if (Score > BestScore)
            {
                BestScore = Score;
                DM.BestScoreSave(BestScore);
            }

            // Shows the sign on the side opposite the player's lane; if x matches neither lane
            // position, no sign is shown.
            if (Player.transform.position.x == PC.LeftPosition)
            {
                SGRight.gameObject.SetActive(true);
            }
            else if(Player.transform.position.x == PC.RightPosition)
            {
                SGLeft.gameObject.SetActive(true);
            }
        }
    }
    #endregion

    #region UI
    public void GameStartAni()
    {
        MUI.StartClip();
    }

    public void ReloadScene()
    {
        // Time.timeScale is global and survives scene loads, so a paused game is unpaused for the
        // reloaded scene.
        SceneManager.LoadScene("InGame");
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
    }
    #endregion

}

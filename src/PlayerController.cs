/*
 * Arrow keys become kicks that move the player between the two x positions Pilar checks.
 * PermitKick lets through one kick until ResetKick re-arms it. Kicking is raised by StartKick and
 * cleared by ResetKick or a Pilar hit. The first kick request of either kind starts the game
 * through GameManager, and only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    private Animator Anim;

    public float LeftPosition = 4.5f;
    public float RightPosition = 7.5f;

    public bool PermitKick;
    public bool Kicking;
    public bool StartTap;

    public GameManager GM;
    public UIManager UIM;
    public AudioSource BGM;
    public AudioSource KickEffectSound;
    public AudioSource CoinEffectSound;

    public GameObject Weapon;

    void Start()
    {
        Anim = GetComponent<Animator>();
        PermitKick = false;
        StartTap = false;
    }

    void Update()
    {
        InputKey();
    }

    public void InputKey()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow) && !UIM.KeyLock)
        {
            RightKick();
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow) && !UIM.KeyLock)
        {
            LeftKick();
        }
    }
    public void LeftKick()
    {
        if (PermitKick)
        {
            Anim.SetTrigger("WLKick");
            // A left kick puts the player at RightPosition, the x that Pilar treats as a launch
            // toward negative x.
            transform.position = new Vector3(RightPosition, 2, -6);
            PermitKick = false;
        }
        if (StartTap == false)
        {
            GM.GameStartAni();
            StartTap = true;
        }
    }
    public void RightKick()
    {
        if (PermitKick)
        {
            Anim.SetTrigger("WRKick");
            // A right kick puts the player at LeftPosition, which Pilar turns into a launch toward
            // positive x.
            transform.position = new Vector3(LeftPosition, 2, -6);
            PermitKick = false;
        }
        if (StartTap == false)
        {
            GM.GameStartAni();
            StartTap = true;
        }
    }

    #region Kick
    public void ResetKick()
    {
        Anim.SetTrigger("WIdle");
        PermitKick = true;
        Kicking = false;
    }
    public void StartKick()
    {
        Kicking = true;
        KickEffectSound.Play();
    }
    #endregion
    public void ToggleCollider()
    {
        if (Weapon.GetComponent<BoxCollider>().enabled == true)
        {
            // enabled here is this script's own flag. While the script is enabled, the weapon
            // collider is flipped. While it is disabled, the collider keeps its state.
            Weapon.GetComponent<BoxCollider>().enabled = !enabled;
        }
        else if (Weapon.GetComponent<BoxCollider>().enabled == false)
        {
            Weapon.GetComponent<BoxCollider>().enabled = enabled;
        }
    }
    public void OverIdle()
    {
        Anim.SetTrigger("WIdle");
    }
    public void PitchUpBGM()
    {
        // Each call multiplies the pitch by 1.002 until it reaches 1.746. From a pitch of 1, that
        // takes about 279 calls. The last step can go slightly past the limit, for example 1.745
        // becomes about 1.7485.
        if (BGM.pitch < 1.746f)
        {
            BGM.pitch *= 1.002f;
        }
    }

    // 먹을 것 관련
    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Coin"))
        {
            GM.Score += GM.CoinScorePlus;
            GM.Coin += 1;
            col.gameObject.SetActive(false);
            CoinEffectSound.Play();
        }
        if (col.CompareTag("HP Portion"))
        {
            // With int arguments the maximum is excluded, so a potion restores 5 to 10 life.
            int rand = Random.Range(5, 11);
            GM.LifeGauge += rand;
            col.gameObject.SetActive(false);
        }
    }
}

/*
 * Drives one networked player. The local player reads its team from the scene's SelectTeam, which
 * fixes two kick x positions, and the arrow keys jump it between them. Each frame the local
 * instance sends its position to the server as SyncPos, and every instance copies SyncPos into its
 * transform. PermitKick gates kicking until ResetKick restores it; StartKick, ResetKick and
 * OverIdle are public and are not called from this class.
 */
using UnityEngine;
using UnityEngine.Networking;

public class NetworkPlayer : NetworkBehaviour
{
    private Transform t;

    /// <summary>
    /// SyncVar values replicate from server to clients, so team and kick positions are also set
    /// through server commands.
    /// </summary>
    [SyncVar] public int iTeamNum;

    [SyncVar] public float LeftPosition;
    [SyncVar] public float RightPosition;
    
    [SyncVar] public bool PermitKick;
    [SyncVar] public bool Kicking;
    [SyncVar] public Vector3 SyncPos;

    public AudioSource BGM, Effect;
    public NetworkAnimator NetAnim;

    private void Awake()
    {
        t = gameObject.GetComponent<Transform>();
    }

    private void Start()
    {
        // Team and spawn setup runs only on the instance this client owns.
        if (!isLocalPlayer)
            return;

        SetTeam();
        SetPosition();

        PermitKick = true;
    }

    private void Update()
    {
        SendPos();
        KeyInput();
    }

    private void KeyInput()
    {
        if (!isLocalPlayer)
            return;

        if (Input.GetKeyDown(KeyCode.RightArrow))
            RightKick();

        if (Input.GetKeyDown(KeyCode.LeftArrow))
            LeftKick();
    }

    private void LeftKick()
    {
        if (PermitKick)
        {
            NetAnim.animator.SetTrigger("WLKick");
            // The player moves to the team's left x on the fixed y 2, z -6 row, for example x 4
            // for team 0.
            transform.position = new Vector3(LeftPosition, 2, -6);

            // Further kicks are ignored until ResetKick sets PermitKick back to true.
            PermitKick = false;
        }
    }

    private void RightKick()
    {
        if (PermitKick)
        {
            NetAnim.animator.SetTrigger("WRKick");
            transform.position = new Vector3(RightPosition, 2, -6);

            PermitKick = false;
        }
    }

    public void ResetKick()
    {
        NetAnim.animator.SetTrigger("WIdle");

        PermitKick = true;
        Kicking = false;
    }

    public void StartKick()
    {
        Kicking = true;
        Effect.Play();
    }

    public void OverIdle()
    {
        NetAnim.animator.SetTrigger("WIdle");
    }

    #region Send

    [Command]
    void CmdSendPosToServer()
    {
        SyncPos = gameObject.transform.position;
    }

    void SendPos()
    {
        if (isLocalPlayer)
            CmdSendPosToServer();
        // Every instance, local or remote, then snaps to the replicated SyncPos.
        t.position = SyncPos;
    }
    #endregion
    #region SetTeam
    [Command]
    void CmdSetTeamToServer(int _iTeamNum)
    {
        iTeamNum = _iTeamNum;

        if (iTeamNum == 0)
        {
            // Team 0 kicks at x 4 with the left key and x 1 with the right key; team 1 uses -1 and
            // -4. Any other team number keeps the previous values.
            LeftPosition = 4.0f;
            RightPosition = 1.0f;
        }
        else if (iTeamNum == 1)
        {
            LeftPosition = -1.0f;
            RightPosition = -4.0f;
        }
    }

    private void SetTeamToLocal(int _iTeamNum)
    {
        iTeamNum = _iTeamNum;

        if (iTeamNum == 0)
        {
            LeftPosition = 4.0f;
            RightPosition = 1.0f;
        }
        else if (iTeamNum == 1)
        {
            LeftPosition = -1.0f;
            RightPosition = -4.0f;
        }
    }

    void SetTeam()
    {
        // The same team is applied on the server and locally, so this instance has its positions
        // without waiting for replication.
        CmdSetTeamToServer(FindObjectOfType<SelectTeam>().iTeamNum);
        SetTeamToLocal(FindObjectOfType<SelectTeam>().iTeamNum);
    }
    #endregion
    #region SetPosition

    [Command]
    void CmdSetPositionToServer()
    {
        // The spawn point is the right-kick x, for example x 1 for team 0.
        transform.position = new Vector3(RightPosition, 2, -6);
    }

    void SetPositionToLocal()
    {
        transform.position = new Vector3(RightPosition, 2, -6);
    }

    void SetPosition()
    {
        CmdSetPositionToServer();
        SetPositionToLocal();
    }

    #endregion
}

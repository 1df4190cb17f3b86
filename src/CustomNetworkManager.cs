/*
 * Extends Unity's NetworkManager so that lobby buttons can start a host or a client, or stop all
 * network roles, while switching the lobby UI to match.
 */
using UnityEngine;
using UnityEngine.Networking;

public class CustomNetworkManager : NetworkManager
{
    public GameObject Image_LobbyUI, Button_Host, Button_Client, Button_Stop;

    public void OpenHost()
    {
        StartHost();
        SetActiveLobby(false);
    }

    public void ConnectClientToServer()
    {
        StartClient();
        SetActiveLobby(false);
    }

    public void StopGame()
    {
        StopServer();
        StopHost();
        StopClient();
        SetActiveLobby(true);
    }

    /// <summary>
    /// When true, shows the lobby image with the host and client buttons and hides stop; when
    /// false, it does the reverse.
    /// </summary>
    private void SetActiveLobby(bool _bActive)
    {
        Image_LobbyUI.gameObject.SetActive(_bActive);
        Button_Host.SetActive(_bActive);
        Button_Client.SetActive(_bActive);
        Button_Stop.SetActive(!_bActive);
    }
}

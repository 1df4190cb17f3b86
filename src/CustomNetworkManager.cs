using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Each stop call covers one of the roles this instance may have started.
/// </summary>
public class CustomNetworkManager : NetworkManager
{
    public GameObject Image_LobbyUI, Button_Host, Button_Client, Button_Stop;

    public void OpenHost()
    {
        StartHost();
        SetActioveLobby(false);
    }

    public void ConnectClientToServer()
    {
        StartClient();
        SetActioveLobby(false);
    }

    public void StopGame()
    {
        StopServer();
        StopHost();
        StopClient();
        SetActioveLobby(true);
    }

    /// <summary>
    /// The lobby image and the host and client buttons share the flag, and the stop button takes
    /// the opposite, so only one set shows.
    /// </summary>
    private void SetActioveLobby(bool _bActive)
    {
        Image_LobbyUI.gameObject.SetActive(_bActive);
        Button_Host.SetActive(_bActive);
        Button_Client.SetActive(_bActive);
        Button_Stop.SetActive(!_bActive);
    }
}

// Stand-in for Unity's UNet high-level API: host and client share this one process, so a [Command] runs
// where it is called and a [SyncVar] is a plain field; starting spawns the player prefab as the local player.
using System;
using System.Linq;

namespace UnityEngine.Networking
{
    public class SyncVarAttribute : Attribute { }
    public class CommandAttribute : Attribute { }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer { get; internal set; }
    }

    public class NetworkAnimator : Behaviour
    {
        public Animator animator;
    }

    public class NetworkManager : MonoBehaviour
    {
        public GameObject playerPrefab;
        GameObject player;

        public void StartHost() => StartClient();

        public void StartClient()
        {
            player = Instantiate(playerPrefab, new Vector3(), Quaternion.identity);
            foreach (var b in player.components.OfType<NetworkBehaviour>()) b.isLocalPlayer = true;
        }

        public void StopServer() => StopClient();
        public void StopHost() => StopClient();

        /// <summary>Removes what was spawned; nothing happens when nothing runs.</summary>
        public void StopClient()
        {
            if (player) Destroy(player);
            player = null;
        }
    }
}

/*
 * Empty NetworkBehaviour subclass that adds no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.Networking;

public class NetworkPillar : NetworkBehaviour
{
}

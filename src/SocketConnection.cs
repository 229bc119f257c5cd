/*
 * Component that hosts the socket receive coroutine. On application quit it closes the socket and
 * stops MessageManager's timer, which also hides FengHuoLun.
 */
using System.Net.Sockets;
using UnityEngine;

public class SocketConnection : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    public void OnApplicationQuit()
    {
        SocketTookKit.s_instance.OnApplicationExit();
        MessageManager.s_instance.DisposeTimer();
        MyDebugger.Log("Disconnection!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
    }
}

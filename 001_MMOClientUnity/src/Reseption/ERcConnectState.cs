/*
 * Three connection states: disconnected, waiting for a connection, and connected.
 */
namespace MMO.Client.Unity.Reseption
{
    public enum ERcConnectState
    {
        DISCONNECT,
        WAITING_FOR_CONNECT,
        CONNECT
    }
}

// Stand-in for the Photon client library (ExitGames.Client.Photon): the messages, enums and delegates of
// this small replacement over TCP; not the real library.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Turns a registered custom object into bytes.
    /// </summary>
    public delegate byte[] SerializeMethod(object customObject);

    /// <summary>
    /// Builds a registered custom object from its bytes.
    /// </summary>
    public delegate object DeserializeMethod(byte[] serializedCustomObject);

    /// <summary>
    /// Receives what a PhotonPeer reports; called from PhotonPeer.Service.
    /// </summary>
    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnEvent(EventData eventData);
        void OnOperationResponse(OperationResponse operationResponse);
        void OnStatusChanged(StatusCode statusCode);
    }

    /// <summary>
    /// An event sent by the server.
    /// </summary>
    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters;
    }

    /// <summary>
    /// The server's answer to an operation request.
    /// </summary>
    public class OperationResponse
    {
        public byte OperationCode;
        public short ReturnCode;
        public Dictionary<byte, object> Parameters;
    }

    /// <summary>
    /// An operation sent by a client.
    /// </summary>
    public class OperationRequest
    {
        public byte OperationCode;
        public Dictionary<byte, object> Parameters;
    }

    /// <summary>
    /// Connection status changes reported to OnStatusChanged.
    /// </summary>
    public enum StatusCode
    {
        Connect,
        Disconnect,
        Exception,
        TimeoutDisconnect,
        DisconnectByServer,
        DisconnectByServerUserLimit,
        DisconnectByServerLogic,
    }

    public enum PeerStateValue : byte
    {
        Disconnected,
        Connecting,
        Connected,
    }

    public enum DebugLevel : byte
    {
        ERROR,
    }

    /// <summary>
    /// Photon's untyped key-value table.
    /// </summary>
    public class Hashtable : Dictionary<object, object>
    {
    }
}

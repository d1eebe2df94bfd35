// Stand-in for the Photon client library (ExitGames.Client.Photon): the client peer of this small
// replacement over TCP; not the real library.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// A client connection. A background thread connects and reads; Service hands what arrived to the listener.
    /// </summary>
    public class PhotonPeer
    {
        /// <summary>
        /// One connection attempt; Closed (guarded by m_lock) stops it queueing anything more.
        /// </summary>
        private class Link
        {
            public readonly TcpClient Client = new TcpClient();
            public NetworkStream Stream;
            public bool Closed;
        }

        private readonly ConcurrentQueue<object> m_queue = new ConcurrentQueue<object>();
        private readonly object m_lock = new object();
        private readonly object m_sendLock = new object();
        private Link m_link;
        private PeerStateValue m_state;

        public PhotonPeer(IPhotonPeerListener listener)
        {
            Listener = listener;
            DisconnectTimeout = 10000;
        }

        protected IPhotonPeerListener Listener { get; }

        /// <summary>
        /// Milliseconds a connect may take before it fails.
        /// </summary>
        public int DisconnectTimeout { get; set; }

        public PeerStateValue PeerState
        {
            get { return m_state; }
        }

        /// <summary>
        /// Adds a custom type to the registry shared by every peer and the server, replacing an earlier one.
        /// </summary>
        public static bool RegisterType(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
        {
            return Protocol.RegisterType(customType, code, serializeMethod, constructor);
        }

        /// <summary>
        /// Starts connecting to "host:port" in the background; false on a bad address or when not disconnected.
        /// </summary>
        public bool Connect(string serverAddress, string applicationName)
        {
            int colon = serverAddress == null ? -1 : serverAddress.LastIndexOf(':');
            int port;
            if (m_state != PeerStateValue.Disconnected || colon < 1
                || !int.TryParse(serverAddress.Substring(colon + 1), out port))
                return false;
            string host = serverAddress.Substring(0, colon);
            int timeout = DisconnectTimeout;
            Link link = new Link();
            m_link = link;
            m_state = PeerStateValue.Connecting;
            Thread thread = new Thread(() => Run(link, host, port, applicationName, timeout));
            thread.IsBackground = true;
            thread.Name = "PhotonPeer";
            thread.Start();
            return true;
        }

        /// <summary>
        /// Raises, on the caller's thread, every status, event and response received since the last call.
        /// </summary>
        public void Service()
        {
            object item;
            while (m_queue.TryDequeue(out item))
            {
                switch (item)
                {
                    case StatusCode status:
                        m_state = status == StatusCode.Connect ? PeerStateValue.Connected : PeerStateValue.Disconnected;
                        Listener.OnStatusChanged(status);
                        break;
                    case EventData eventData:
                        Listener.OnEvent(eventData);
                        break;
                    case OperationResponse response:
                        Listener.OnOperationResponse(response);
                        break;
                    case string message:
                        Listener.DebugReturn(DebugLevel.ERROR, message);
                        break;
                }
            }
        }

        /// <summary>
        /// Sends an operation request; false when not connected or the send failed.
        /// </summary>
        public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            if (m_state != PeerStateValue.Connected)
                return false;
            return Send(m_link, new OperationRequest { OperationCode = customOpCode, Parameters = customOpParameters });
        }

        private void Run(Link link, string host, int port, string applicationName, int timeout)
        {
            try
            {
                if (!link.Client.ConnectAsync(host, port).Wait(timeout))
                    throw new TimeoutException();
                link.Client.NoDelay = true;
                link.Stream = link.Client.GetStream();
                if (!Send(link, applicationName))
                    throw new SocketException();
            }
            catch (Exception)
            {
                Close(link, StatusCode.Disconnect);
                return;
            }
            Push(link, StatusCode.Connect);
            try
            {
                while (true)
                    Push(link, Frame.Read(link.Stream));
            }
            catch (Exception e) when (Frame.IsLinkError(e))
            {
                Close(link, StatusCode.DisconnectByServer);
            }
            catch (Exception e)
            {
                Push(link, "PhotonPeer: " + e.Message);
                Close(link, StatusCode.Disconnect);
            }
        }

        private bool Send(Link link, object message)
        {
            byte[] frame = Frame.Pack(message);
            try
            {
                lock (m_sendLock)
                {
                    link.Stream.Write(frame);
                }
                return true;
            }
            catch (Exception e) when (Frame.IsLinkError(e))
            {
                return false;
            }
        }

        private void Push(Link link, object item)
        {
            lock (m_lock)
            {
                if (!link.Closed)
                    m_queue.Enqueue(item);
            }
        }

        /// <summary>
        /// Closes a link once and queues the status that reports it.
        /// </summary>
        private void Close(Link link, StatusCode status)
        {
            lock (m_lock)
            {
                if (link.Closed)
                    return;
                link.Closed = true;
                m_queue.Enqueue(status);
            }
            link.Client.Close();
        }
    }
}

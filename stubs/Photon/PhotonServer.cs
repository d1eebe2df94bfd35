// Stand-in for the Photon server side, paired with the replacement client library (ExitGames.Client.Photon)
// over TCP: a listener on 127.0.0.1 and one ServerPeer per client; not the real Photon server.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Accepts clients on 127.0.0.1 on a background thread; raises OnConnected once a client's application name arrives.
    /// </summary>
    public class PhotonServer
    {
        private readonly List<ServerPeer> m_peers = new List<ServerPeer>();
        private TcpListener m_listener;
        private int m_port;

        public Action<ServerPeer> OnConnected;

        /// <summary>
        /// A server for the given port; 0 picks a free one at Start.
        /// </summary>
        public PhotonServer(int port)
        {
            m_port = port;
        }

        /// <summary>
        /// The bound port once started.
        /// </summary>
        public int Port
        {
            get { return m_port; }
        }

        public void Start()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, m_port);
            listener.Start();
            m_port = ((IPEndPoint)listener.LocalEndpoint).Port;
            m_listener = listener;
            Thread thread = new Thread(() => Accept(listener));
            thread.IsBackground = true;
            thread.Name = "PhotonServer";
            thread.Start();
        }

        /// <summary>
        /// Stops listening and disconnects every peer.
        /// </summary>
        public void Stop()
        {
            TcpListener listener;
            ServerPeer[] peers;
            lock (m_peers)
            {
                listener = m_listener;
                m_listener = null;
                peers = m_peers.ToArray();
                m_peers.Clear();
            }
            if (listener != null)
                listener.Stop();
            foreach (ServerPeer peer in peers)
                peer.Disconnect();
        }

        internal void Remove(ServerPeer peer)
        {
            lock (m_peers)
            {
                m_peers.Remove(peer);
            }
        }

        private void Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception e) when (Frame.IsLinkError(e) || e is InvalidOperationException)
                {
                    return;
                }
                ServerPeer peer = new ServerPeer(this, client);
                bool stopped;
                lock (m_peers)
                {
                    stopped = m_listener != listener;
                    if (!stopped)
                        m_peers.Add(peer);
                }
                if (stopped)
                {
                    client.Close();
                    return;
                }
                peer.Start();
            }
        }
    }

    /// <summary>
    /// One client on the server. Callbacks come on its reader thread; sends are thread-safe.
    /// </summary>
    public class ServerPeer
    {
        private readonly PhotonServer m_server;
        private readonly TcpClient m_client;
        private readonly NetworkStream m_stream;
        private readonly object m_sendLock = new object();

        public Action<ServerPeer, OperationRequest> OnOperationRequest;
        public Action<ServerPeer> OnDisconnected;

        internal ServerPeer(PhotonServer server, TcpClient client)
        {
            m_server = server;
            m_client = client;
            m_client.NoDelay = true;
            m_stream = client.GetStream();
        }

        /// <summary>
        /// The application name the client sent first.
        /// </summary>
        public string ApplicationName { get; private set; }

        public void SendOperationResponse(OperationResponse r)
        {
            Send(r);
        }

        public void SendEvent(EventData e)
        {
            Send(e);
        }

        public void Disconnect()
        {
            m_client.Close();
        }

        internal void Start()
        {
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Name = "ServerPeer";
            thread.Start();
        }

        /// <summary>
        /// Reads the application name, raises OnConnected, then raises OnOperationRequest per request until the link closes.
        /// </summary>
        private void Run()
        {
            try
            {
                ApplicationName = Frame.Read(m_stream) as string;
                if (ApplicationName != null)
                {
                    if (m_server.OnConnected != null)
                        m_server.OnConnected(this);
                    while (true)
                    {
                        OperationRequest request = Frame.Read(m_stream) as OperationRequest;
                        if (request == null)
                            break;
                        if (OnOperationRequest != null)
                            OnOperationRequest(this, request);
                    }
                }
            }
            catch (Exception e) when (Frame.IsLinkError(e))
            {
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("ServerPeer: " + e);
            }
            Disconnect();
            m_server.Remove(this);
            if (ApplicationName != null && OnDisconnected != null)
                OnDisconnected(this);
        }

        private void Send(object message)
        {
            byte[] frame = Frame.Pack(message);
            try
            {
                lock (m_sendLock)
                {
                    m_stream.Write(frame);
                }
            }
            catch (Exception e) when (Frame.IsLinkError(e))
            {
            }
        }
    }
}

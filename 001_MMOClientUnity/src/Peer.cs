using ExitGames.Client.Photon;

namespace MMO.Client.Unity
{
    /// <summary>
    /// A Photon peer with the operation manager that sends its requests and matches the responses.
    /// </summary>
    public class Peer : PhotonPeer
    {
        public OpManager OpManager { get; private set; }

        public Peer(IPhotonPeerListener listener) : base(listener)
        {
            OpManager = new OpManager(this);
        }
    }
}

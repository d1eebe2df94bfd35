namespace MMO.Common.NetData
{
    /// <summary>
    /// Asks the client to join a game on a host.
    /// </summary>
    public class Rc2Cl_JoinGame
    {
        public string m_host;
        public string m_levelName;
    }
}

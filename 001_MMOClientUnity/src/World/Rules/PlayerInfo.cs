namespace MMO.Client.Unity.World.Rules
{
    /// <summary>
    /// One player's line of the game end table.
    /// </summary>
    public class PlayerInfo
    {
        public string m_strId;
        public string m_strName;
        public int m_iTeam;
        public int m_iKills;
        public int m_iDeaths;
    }
}

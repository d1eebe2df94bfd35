using System.Collections.Generic;

namespace MMO.Common.NetData
{
    /// <summary>
    /// The game is over: the winning team and each avatar's rewards, keyed by avatar item id.
    /// </summary>
    public class GameEnd
    {
        public int m_winnerTeam;
        public Dictionary<string, int> m_arAddGolds = new Dictionary<string, int>();
        public Dictionary<string, int> m_arAddMoney = new Dictionary<string, int>();
        public Dictionary<string, int> m_arXp = new Dictionary<string, int>();
    }
}

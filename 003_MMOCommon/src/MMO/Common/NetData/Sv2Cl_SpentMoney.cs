namespace MMO.Common.NetData
{
    /// <summary>
    /// Money the player spent in the game.
    /// </summary>
    public class Sv2Cl_SpentMoney
    {
        public int m_currentSpentMoney;
    }
}

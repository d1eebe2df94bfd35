namespace MMO.Common.NetData
{
    /// <summary>
    /// A friend was removed.
    /// </summary>
    public class Rc2Cl_RemoveFriend
    {
        public int m_id;
    }
}

namespace MMO.Common.NetData
{
    /// <summary>
    /// A group change for a member.
    /// </summary>
    public class Rc2Cl_ChangeGroupState
    {
        /// <summary>An EGroupStateCommand.</summary>
        public byte m_state;
        public int m_accId;
        public string m_name;
    }
}

using System.Collections.Generic;
using MMO.Common.NetData;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Reseption
{
    /// <summary>
    /// The player's group: its members' names by account id.
    /// </summary>
    public class Group
    {
        public Dictionary<int, string> Members { get; private set; }

        public Group(int iAccId, string strName)
        {
            Members = new Dictionary<int, string>() { { iAccId, strName } };
        }

        /// <summary>
        /// Adds or removes the member the event names; other commands change nothing.
        /// </summary>
        public void ProcessRcEvent(Rc2Cl_ChangeGroupState data)
        {
            switch ((EGroupStateCommand)data.m_state)
            {
                case EGroupStateCommand.ADD_FRIEND:
                case EGroupStateCommand.ADD_MEMBER:
                    Members[data.m_accId] = data.m_name;
                    break;
                case EGroupStateCommand.REMOVE_MEMBER:
                    Members.Remove(data.m_accId);
                    break;
            }
        }
    }
}

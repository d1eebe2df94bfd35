namespace MMO.Common.Operations
{
    /// <summary>
    /// Changes an AI item's state or aim.
    /// </summary>
    public class Cl2Sv_ChangeAiState : Operation
    {
        public override EType Type { get { return EType.S2Cl_ChangeAiState; } }

        public class Request
        {
            public string m_itemId;
            /// <summary>An EChangeAiStateType.</summary>
            public byte m_type;
            public byte m_state;
            public string m_aim;
        }

        public class Response
        {
        }
    }
}

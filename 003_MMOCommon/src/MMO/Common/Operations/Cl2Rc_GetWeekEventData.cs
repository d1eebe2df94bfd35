namespace MMO.Common.Operations
{
    /// <summary>
    /// Asks for the week xp event table: names and their xp.
    /// </summary>
    public class Cl2Rc_GetWeekEventData : Operation
    {
        public override EType Type { get { return EType.S2Cl_GetWeekEventData; } }

        public class Request
        {
        }

        public class Response
        {
            public string[] m_names;
            public int[] m_xp;
        }
    }
}

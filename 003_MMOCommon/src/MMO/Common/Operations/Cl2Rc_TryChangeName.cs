namespace MMO.Common.Operations
{
    /// <summary>
    /// Renames the account; the answer gives the money left.
    /// </summary>
    public class Cl2Rc_TryChangeName : Operation
    {
        public override EType Type { get { return EType.S2Cl_TryChangeName; } }

        public class Request
        {
            public string m_name;
        }

        public class Response
        {
            public int m_money;
        }
    }
}

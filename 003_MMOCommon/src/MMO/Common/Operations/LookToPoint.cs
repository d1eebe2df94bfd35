namespace MMO.Common.Operations
{
    /// <summary>
    /// Turns an item to look at a point.
    /// </summary>
    public class LookToPoint : Operation
    {
        public override EType Type { get { return EType.LookToPoint; } }

        public class Request
        {
            public string m_itemId;
            public float m_targetX;
            public float m_targetY;
            public float m_targetZ;
        }

        public class Response
        {
        }
    }
}

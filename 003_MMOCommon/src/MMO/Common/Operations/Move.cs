namespace MMO.Common.Operations
{
    /// <summary>
    /// Moves an item; the server answers with an ItemMoved event.
    /// </summary>
    public class Move : Operation
    {
        public override EType Type { get { return EType.Move; } }

        public class Request
        {
            public string m_itemId;
            public float m_positionX;
            public float m_positionY;
            public float m_positionZ;
            public float m_controlsX;
            public float m_controlsY;
            public float m_controlsZ;
            public bool m_move;
        }

        public class Response
        {
        }
    }
}

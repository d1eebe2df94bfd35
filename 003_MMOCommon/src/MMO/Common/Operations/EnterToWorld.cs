namespace MMO.Common.Operations
{
    /// <summary>
    /// Enters the game world with a vehicle; the answer gives the avatar and where it stands.
    /// </summary>
    public class EnterToWorld : Operation
    {
        public override EType Type { get { return EType.EnterToWorld; } }

        public class Request
        {
            public int m_vehicleId;
        }

        public class Response
        {
            public string m_itemId;
            public int m_vehicleId;
            public float m_positionX;
            public float m_positionY;
            public float m_positionZ;
            public float m_rotation;
        }
    }
}

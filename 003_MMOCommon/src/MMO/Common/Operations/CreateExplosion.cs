/*
 * The explosion operation: the item id, the position as x, y and z, and the bullet id. The
 * response carries nothing.
 */
namespace MMO.Common.Operations
{
    /// <summary>
    /// Makes a bullet explode at a position.
    /// </summary>
    public class CreateExplosion : Operation
    {
        /// <summary>
        /// Code CreateExplosion, which is 34 in EType.
        /// </summary>
        public override EType Type { get { return EType.CreateExplosion; } }

        public class Request
        {
            public string m_itemId;
            public float m_positionX;
            public float m_positionY;
            public float m_positionZ;
            public string m_bulletId;
        }

        public class Response
        {
        }
    }
}

namespace MMO.Common.Operations
{
    /// <summary>
    /// Fires a weapon from a spawn point in a direction.
    /// </summary>
    public class TryAttack : Operation
    {
        public override EType Type { get { return EType.TryAttack; } }

        public class Request
        {
            public string m_itemId;
            public int m_weaponId;
            public float m_spawnX;
            public float m_spawnY;
            public float m_spawnZ;
            public float m_dirX;
            public float m_dirY;
            public float m_dirZ;
        }

        public class Response
        {
        }
    }
}

namespace MMO.Common.NetData
{
    /// <summary>
    /// An interactor was created at a position.
    /// </summary>
    public class CreateInteractor
    {
        public string m_interactorId;
        public int m_interactorType;
        public float m_positionX;
        public float m_positionY;
        public float m_positionZ;
    }
}

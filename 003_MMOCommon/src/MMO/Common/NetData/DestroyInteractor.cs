namespace MMO.Common.NetData
{
    /// <summary>
    /// An interactor was removed.
    /// </summary>
    public class DestroyInteractor
    {
        public string m_interactorId;
    }
}

namespace MMO.Common
{
    /// <summary>
    /// Result of an operation handler.
    /// </summary>
    public enum EOpRet
    {
        Success,
        Failed
    }
}

namespace MMO.Common.Operations
{
    /// <summary>
    /// Return code of an operation response; only Ok responses are applied.
    /// </summary>
    public enum ReturnCode : short
    {
        Ok = 0,
        Failed = 1
    }
}

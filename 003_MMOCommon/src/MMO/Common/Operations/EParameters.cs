namespace MMO.Common.Operations
{
    /// <summary>
    /// Reserved parameter keys. Field keys start at 1, so they never meet these.
    /// </summary>
    public enum EParameters : byte
    {
        DataTypeCode = 0
    }
}

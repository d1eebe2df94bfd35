namespace MMO.Common.Operations
{
    /// <summary>
    /// Result codes of the start and end upgrade operations.
    /// </summary>
    public enum EUpgradeResponseRetCode
    {
        Success,
        UpgradeIsRunningNow,
        NotEnoughMoney,
        Failed
    }
}

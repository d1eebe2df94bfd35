namespace MMO.Common.Operations
{
    /// <summary>
    /// Result of a daily gift pickup.
    /// </summary>
    public enum EPickupDailyResult : byte
    {
        Success,
        TooEarly
    }
}

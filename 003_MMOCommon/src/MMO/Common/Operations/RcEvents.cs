namespace MMO.Common.Operations
{
    /// <summary>
    /// Keys used by reception events.
    /// </summary>
    public static class RcEvents
    {
        public enum ParameterCode : byte
        {
            UpgradeType,
            VehicleId
        }
    }
}

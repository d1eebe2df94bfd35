namespace MMO.Common.Operations
{
    /// <summary>
    /// The four upgradable parts of a vehicle.
    /// </summary>
    public enum EUpgradeType : byte
    {
        Armor,
        Gun,
        Engine,
        Tower
    }
}

namespace MMO.Common
{
    /// <summary>
    /// Keys of the replication dictionary sent when an item is subscribed.
    /// </summary>
    public enum ReplicationFields : byte
    {
        WeaponId,
        CasterItemId,
        DropType,
        DropCount
    }
}

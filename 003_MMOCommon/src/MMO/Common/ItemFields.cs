namespace MMO.Common
{
    /// <summary>
    /// Keys of an item's property dictionary.
    /// </summary>
    public enum ItemFields : byte
    {
        HitPoints,
        KillCount,
        DeathCount,
        CurrWeapon,
        AltWeapon,
        Name,
        IsAi,
        Team
    }
}

namespace Common
{
    /// <summary>
    /// Wire codes of the custom types registered with Photon; both sides must use the same codes.
    /// </summary>
    public enum CustomTypes : byte
    {
        Bonus = 1,
        Gift,
        SItemInfo
    }
}

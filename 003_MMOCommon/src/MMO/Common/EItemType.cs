namespace MMO.Common
{
    /// <summary>
    /// Kinds of item in a game world.
    /// </summary>
    public enum EItemType : byte
    {
        Avatar = 0,
        Bullet,
        Drop
    }
}

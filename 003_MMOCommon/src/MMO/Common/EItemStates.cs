namespace MMO.Common
{
    /// <summary>
    /// States an item can be in; Dead is the state an avatar enters when it is killed.
    /// </summary>
    public enum EItemStates : byte
    {
        Idle,
        Moving,
        Dead
    }
}

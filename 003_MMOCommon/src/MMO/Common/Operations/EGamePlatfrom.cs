namespace MMO.Common.Operations
{
    /// <summary>
    /// Platforms an account can be migrated from; sent as a byte.
    /// </summary>
    public enum EGamePlatfrom : byte
    {
        GooglePlay,
        GameCenter
    }
}

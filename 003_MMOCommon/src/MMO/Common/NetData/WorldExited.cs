namespace MMO.Common.NetData
{
    /// <summary>
    /// The avatar left the world.
    /// </summary>
    public class WorldExited
    {
    }
}

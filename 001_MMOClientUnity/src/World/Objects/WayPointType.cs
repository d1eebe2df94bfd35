/*
 * Byte-sized waypoint kinds: start, normal and destination.
 */
namespace MMO.Client.Unity.World.Objects
{
    public enum WayPointType : byte
    {
        Start,
        Normal,
        Destination
    }
}

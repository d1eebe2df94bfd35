namespace MMO.Common.NetData
{
    /// <summary>
    /// Gives the handler for an event type, or null for a type it does not handle.
    /// </summary>
    public interface IEventDataDb
    {
        IEventHandler Instance(EDataType type);
    }
}

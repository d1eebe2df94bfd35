namespace MMO.Common.NetData
{
    /// <summary>
    /// An event's data paired with the code that handles it. Exec runs the handler.
    /// </summary>
    public interface IEventHandler
    {
        bool Exec();
        object EventData { get; }
    }
}

namespace MMO.Common
{
    /// <summary>
    /// Holds an operation's request and response, and applies the response in OnStart once it has
    /// been filled.
    /// </summary>
    public interface IOperationHandler
    {
        object RequestData { get; }
        object ResponseData { get; }
        EOpRet OnStart();
    }
}

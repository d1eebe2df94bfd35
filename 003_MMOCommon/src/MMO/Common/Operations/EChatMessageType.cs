namespace MMO.Common.Operations
{
    /// <summary>
    /// Kinds of chat message. Only Message (1) is kept in the channel lists.
    /// </summary>
    public enum EChatMessageType
    {
        System = 0,
        Message = 1
    }
}

namespace MMO.Common.Operations
{
    /// <summary>
    /// Commands of a group state event. ADD_FRIEND starts a group, REMOVE_FROM_GROUP drops it.
    /// </summary>
    public enum EGroupStateCommand : byte
    {
        ADD_FRIEND,
        REMOVE_FROM_GROUP,
        ADD_MEMBER,
        REMOVE_MEMBER
    }
}

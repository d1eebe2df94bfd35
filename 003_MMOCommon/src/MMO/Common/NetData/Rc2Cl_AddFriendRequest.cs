namespace MMO.Common.NetData
{
    /// <summary>
    /// Another player asks to be a friend.
    /// </summary>
    public class Rc2Cl_AddFriendRequest
    {
    }
}

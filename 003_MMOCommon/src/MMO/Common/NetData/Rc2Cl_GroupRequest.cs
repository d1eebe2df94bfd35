namespace MMO.Common.NetData
{
    /// <summary>
    /// Another player asks the player to join a group.
    /// </summary>
    public class Rc2Cl_GroupRequest
    {
    }
}

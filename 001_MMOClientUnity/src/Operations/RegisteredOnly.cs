/*
 * Client classes for operations that only inherit their common definitions. None of them has a
 * SendRequest or a Handler, so nothing in the client builds these requests.
 */
namespace MMO.Client.Unity.Operations
{
    // Operations the client registers but sends nowhere yet.
    public class GameRequest : MMO.Common.Operations.GameRequest { }
    /// <summary>
    /// The Cl2Rc_ classes here use reception codes, listed in the first group of EType.
    /// </summary>
    public class Cl2Rc_FinishRevardedAds : MMO.Common.Operations.Cl2Rc_FinishRevardedAds { }
    public class Cl2Rc_ChatMessage : MMO.Common.Operations.Cl2Rc_ChatMessage { }
    public class Cl2Rc_ChatState : MMO.Common.Operations.Cl2Rc_ChatState { }
    public class Cl2Rc_FindFriend : MMO.Common.Operations.Cl2Rc_FindFriend { }
    public class Cl2Rc_GetUserInfo : MMO.Common.Operations.Cl2Rc_GetUserInfo { }
    public class Cl2Rc_AddFriendSuccess : MMO.Common.Operations.Cl2Rc_AddFriendSuccess { }
    public class Cl2Rc_AddToGroupSuccess : MMO.Common.Operations.Cl2Rc_AddToGroupSuccess { }
    public class Cl2Rc_GroupAction : MMO.Common.Operations.Cl2Rc_GroupAction { }
    public class Cl2Rc_RemoveFriend : MMO.Common.Operations.Cl2Rc_RemoveFriend { }
    public class Cl2Rc_GetDailyBonus : MMO.Common.Operations.Cl2Rc_GetDailyBonus { }
    public class Cl2Rc_GetServerVariables : MMO.Common.Operations.Cl2Rc_GetServerVariables { }
    public class Cl2Rc_GetActiveStocks : MMO.Common.Operations.Cl2Rc_GetActiveStocks { }
    /// <summary>
    /// TryPickUp and the Cl2Sv_ classes below use game-server codes, listed in the second group of
    /// EType.
    /// </summary>
    public class TryPickUp : MMO.Common.Operations.TryPickUp { }
    public class Cl2Sv_CheatsDetected : MMO.Common.Operations.Cl2Sv_CheatsDetected { }
    public class Cl2Sv_TryToRespawn : MMO.Common.Operations.Cl2Sv_TryToRespawn { }
    public class Cl2Sv_TryToChangeVehicle : MMO.Common.Operations.Cl2Sv_TryToChangeVehicle { }
}

/*
 * Codes count up from Login, which is 0, so each value depends on its place in the list. Inserting
 * or moving a member changes the code of every member after it, for both client and server.
 * Reception codes run from 0 to 29 and game codes start at EnterToWorld, which is 30.
 */
namespace MMO.Common.Operations
{
    /// <summary>
    /// Operation codes, one per operation; the byte is the Photon operation code.
    /// </summary>
    public enum EType : byte
    {
        // reception
        Login,
        GameRequest,
        TryBuyVehicle,
        S2Cl_StartRevardedAds,
        S2Cl_FinishRevardedAds,
        S2Cl_TryChangeName,
        S2Cl_Buy,
        S2Cl_ChatMessage,
        S2Cl_ChatState,
        S2Cl_ChatBan,
        S2Cl_FindFriend,
        S2Cl_GetUserInfo,
        S2Cl_TryAddFriend,
        S2Cl_AddFriendSuccess,
        S2Cl_TryAddToGroup,
        S2Cl_AddToGroupSuccess,
        S2Cl_GroupAction,
        S2Cl_GetWeekEventData,
        S2Cl_RemoveFriend,
        S2Cl_GetDailyBonus,
        S2Cl_TryToPickupDailyGift,
        S2Cl_TryMigrate,
        S2Cl_TryStartUpgrade,
        S2Cl_TryEndUpgrade,
        S2Cl_GetServerVariables,
        S2Cl_TryToBuySlot,
        S2Cl_TryToChangeSlot,
        S2Cl_GetActiveStocks,
        S2Cl_TryToBuyStock,
        S2Cl_TryToBuyGood,

        // game
        EnterToWorld,
        /// <summary>
        /// Move is 31, LookToPoint 32, TryAttack 33, CreateExplosion 34 and GetProperties 35.
        /// </summary>
        Move,
        LookToPoint,
        TryAttack,
        CreateExplosion,
        GetProperties,
        TryPickUp,
        Cl2Sv_CheatsDetected,
        Cl2Sv_TryToRespawn,
        S2Cl_ChangeAiState,
        /// <summary>
        /// This alias shares code 39 with S2Cl_ChangeAiState, so both directions use one byte.
        /// </summary>
        Cl2Sv_ChangeAiState = S2Cl_ChangeAiState,
        /// <summary>
        /// The next value follows the alias, so this is 40.
        /// </summary>
        Cl2Sv_TryToChangeVehicle
    }
}

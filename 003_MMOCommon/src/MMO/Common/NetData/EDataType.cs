namespace MMO.Common.NetData
{
    /// <summary>
    /// Event data types, each named as its class; the byte is the event code and the DataTypeCode
    /// parameter.
    /// </summary>
    public enum EDataType : byte
    {
        // game
        ItemSubscribed,
        ItemDestroyed,
        ItemUnsubscribed,
        ItemMoved,
        ItemLookToPoint,
        ItemChangeState,
        ItemTeleport,
        ItemProperties,
        ItemPropertiesChanged,
        SceneObjectReplication,
        SceneObjectEvent,
        CreateInteractor,
        DestroyInteractor,
        GameEnd,
        Sv2Cl_SpentMoney,
        WorldExited,

        // reception
        Rc2Cl_JoinGame,
        Rc2Cl_StartSale,
        Rc2Cl_ChatMessage,
        Rc2Cl_AddFriendRequest,
        Rc2Cl_ChangeFriendState,
        Rc2Cl_ChangeGroupState,
        Rc2Cl_GroupRequest,
        Rc2Cl_RemoveFriend,
        Rc2Cl_ChangeItemUpgrade
    }
}

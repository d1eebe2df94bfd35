/*
 * Logs in to the reception with the device guid and fills the Rc account from the answer. The
 * handler sets the identity, currencies, xp, chat ban, VIP expiry and vehicle slots, rebuilds the
 * owned item list and the vehicle list, builds the friends list, and then calls the listener's
 * OnLogining.
 */
using System;
using System.Collections.Generic;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Login : MMO.Common.Operations.Login
    {
        /// <summary>
        /// Logs in with the device's guid; the answer fills the account on Rc.
        /// </summary>
        public static Handler SendRequest(Rc rc, string strGuid, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            handler.Request.m_guid = strGuid;
            // Sent reliably, because every later reception step needs the account it fills.
            rc.RequestOperation(EType.Login, handler, callback, true);
            return handler;
        }

        /// <summary>
        /// The item row that an item sent by the server stands for.
        /// </summary>
        public static StaticData.item ToItem(SItemInfo info)
        {
            // Each field is wrapped in a Variant<int>, the same form as rows in the static tables.
            return new StaticData.item()
            {
                id = new Sql2Cs.Variant<int>(info.m_id),
                vehicle_id = new Sql2Cs.Variant<int>(info.m_vehicleId),
                upgrade_armor = new Sql2Cs.Variant<int>(info.m_upgradeArmor),
                upgrade_gun = new Sql2Cs.Variant<int>(info.m_upgradeGun),
                upgrade_engine = new Sql2Cs.Variant<int>(info.m_upgradeEngine),
                upgrade_tower = new Sql2Cs.Variant<int>(info.m_upgradeTower),
            };
        }

        #region Nested Handler

        public class Handler : ClBaseOperationHandler<Request, Response>
        {
            private readonly Reseption.Rc m_rc;

            public Handler(Rc rc) : base(new Request(), new Response())
            {
                m_rc = rc;
            }

            /// <summary>
            /// Fills the account, then tells the listener the account id and token.
            /// </summary>
            public override EOpRet OnStart()
            {
                m_rc.AccountId = Response.m_accountId;
                m_rc.Token = Response.m_token;
                m_rc.UserName = Response.m_userName;
                m_rc.AccountType = Response.m_accountType;
                m_rc.Golds = Response.m_golds;
                m_rc.Money = Response.m_money;
                m_rc.Xp = Response.m_xp;
                m_rc.ChatBannedMinutesTime = Response.m_chatBannedMinutes;
                // m_vipExpires is a tick count read as UTC, so 0 gives 0001-01-01, a time already
                // past.
                m_rc.VipExpires = new DateTime(Response.m_vipExpires, DateTimeKind.Utc);
                m_rc.VehicleSlots = new List<int>(Response.m_vehicleSlots);

                // The list is replaced before items are added, so a repeated login does not keep
                // items from the earlier one.
                m_rc.Items = new List<StaticData.item>();
                foreach (SItemInfo info in Response.m_items)
                    m_rc.AddItem(ToItem(info), false);
                m_rc.UpdateVehicleList();

                m_rc.Friends = new List<FriendInfo>();
                // The loop uses the length of m_friendIds, so m_friendNames and m_friendsOnline
                // must be at least as long; an entry at index i in each array describes the same
                // friend.
                for (int i = 0; i < Response.m_friendIds.Length; i++)
                    m_rc.Friends.Add(new FriendInfo() { id = Response.m_friendIds[i], name = Response.m_friendNames[i], online = Response.m_friendsOnline[i] });

                // The listener is called last, so it sees the account and lists already filled.
                m_rc.Listener.OnLogining(m_rc.AccountId, m_rc.Token);
                return EOpRet.Success;
            }
        }

        #endregion
    }
}

/*
 * Starts a vehicle upgrade or, with checkStatusOnly, asks whether one is running. On reply,
 * OnStart copies the coin and money balances into Rc.Instance. If the upgrade started, or a status
 * check found one running, it finds the item by the returned id and records it in
 * Rc.Instance.ActiveUpgrade. It also writes the negated level into the matching upgrade field, and
 * TryEndUpgrade later reads and reverses both.
 */
using System;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;
using UnityEngine;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_TryStartUpgrade : MMO.Common.Operations.Cl2Rc_TryStartUpgrade
    {
        public static Handler SendRequest(Rc rc, EUpgradeType eType, int iVehicleId, bool checkStatusOnly, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            handler.Request.m_upgrateType       = (byte)eType;
            handler.Request.m_vehicleId         = iVehicleId;
            handler.Request.m_checkStatusOnly   = checkStatusOnly;
            rc.RequestOperation(EType.S2Cl_TryStartUpgrade, handler, callback, true);

            return handler;
        }

        #region Nested Handler

        public class Handler : ClBaseOperationHandler<Request, Response>
        {
            private readonly Reseption.Rc m_rc;

            public Handler(Rc rc) : base(new Request(), new Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                // Balances are applied before the result check, so they update even when the
                // upgrade is refused. Golds takes the response's m_coins.
                Rc.Instance.Golds = Response.m_coins;
                Rc.Instance.Money = Response.m_money;

                // A status check that finds an upgrade already running is handled like a fresh
                // start, so the client's ActiveUpgrade is rebuilt from the server's reply.
                if (Response.m_iErrorCode == (int) EUpgradeResponseRetCode.Success || 
                   (Response.m_iErrorCode == (int) EUpgradeResponseRetCode.UpgradeIsRunningNow && Request.m_checkStatusOnly))
                {
                    foreach (var item in Rc.Instance.Items)
                    {
                        // The item is matched on Response.m_itemId, not on the requested vehicle
                        // id. If no item matches, neither ActiveUpgrade nor any level changes.
                        if (item.id.Value == Response.m_itemId)
                        {
                            // Pairs the server's duration in seconds (TimeDiff) with Unity's
                            // Time.time at the moment this reply was handled (ResponceTime).
                            Rc.Instance.ActiveUpgrade = new ActiveUpgrade()
                                                        {
                                                            ItemId        = item.id.Value,
                                                            VehicleId     = item.vehicle_id.Value,
                                                            UpgradeType   = (EUpgradeType) Response.m_upgradeType,
                                                            TimeDiff      = Response.m_upgradeTimeSec,
                                                            Level         = Response.m_upgradeLevel,
                                                            ResponceTime  = Time.time,
                                                        };

                            // The level is stored negated to mark the upgrade as running: level 2
                            // becomes -2 until TryEndUpgrade restores it with Math.Abs. An upgrade
                            // type not listed here still sets ActiveUpgrade but marks no field.
                            switch (Rc.Instance.ActiveUpgrade.UpgradeType)
                            {
                                case EUpgradeType.Armor:
                                    {
                                        item.upgrade_armor.Value = -Response.m_upgradeLevel;
                                    }
                                    break;

                                case EUpgradeType.Gun:
                                    {
                                        item.upgrade_gun.Value = -Response.m_upgradeLevel;
                                    }
                                    break;

                                case EUpgradeType.Engine:
                                    {
                                        item.upgrade_engine.Value = -Response.m_upgradeLevel;
                                    }
                                    break;

                                case EUpgradeType.Tower:
                                    {
                                        item.upgrade_tower.Value = -Response.m_upgradeLevel;
                                    }
                                    break;
                            }

                            break;
                        }
                    }
                }

                return EOpRet.Success;
            }
        }

        #endregion
    }
}

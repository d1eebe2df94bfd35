/*
 * Finishes a vehicle upgrade, with a flag saying whether money is used. On reply, OnStart applies
 * the money balance. On success it also finds the item recorded in Rc.Instance.ActiveUpgrade,
 * turns its upgrade levels back to positive and clears ActiveUpgrade. It undoes the marker that
 * TryStartUpgrade sets, which stores a running upgrade's level as a negative number.
 */
using System;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_TryEndUpgrade : MMO.Common.Operations.Cl2Rc_TryEndUpgrade
    {
        public static Handler SendRequest(Rc rc, EUpgradeType eType, int iItemId, bool bUseMoney, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            handler.Request.m_upgrateType = (byte)eType;
            handler.Request.m_itemId = iItemId;
            handler.Request.m_useMoney = bUseMoney;
            rc.RequestOperation(EType.S2Cl_TryEndUpgrade, handler, callback, true);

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
                Rc.Instance.Money = Response.m_money;

                // The success path reads Rc.Instance.ActiveUpgrade.ItemId to pick the item, so it
                // depends on TryStartUpgrade having set ActiveUpgrade.
                if (Response.m_retCode == (int) EUpgradeResponseRetCode.Success)
                {
                    foreach (var item in Rc.Instance.Items)
                    {
                        if (item.id.Value == Rc.Instance.ActiveUpgrade.ItemId)
                        {
                            // Math.Abs clears the running marker on all four levels. An armor
                            // upgrade started at level 3 is stored as -3 and becomes 3 here, while
                            // levels that are already positive stay the same.
                            item.upgrade_armor.Value   = Math.Abs(item.upgrade_armor.Value);
                            item.upgrade_engine.Value  = Math.Abs(item.upgrade_engine.Value);
                            item.upgrade_gun.Value     = Math.Abs(item.upgrade_gun.Value);
                            item.upgrade_tower.Value   = Math.Abs(item.upgrade_tower.Value);

                            // Only an upgrade finished without money records its type and vehicle
                            // in LastUpgradeInfo and fires the finish broadcast.
                            if (!Request.m_useMoney)
                            {
                                Rc.Instance.LastUpgradeInfo = new System.Collections.Generic.Dictionary<byte, int>()
                                                              {
                                                                  { (byte)RcEvents.ParameterCode.UpgradeType, Request.m_upgrateType },
                                                                  { (byte)RcEvents.ParameterCode.VehicleId,   item.vehicle_id.Value },
                                                              };

                                Rc.Instance.OnFinishUpgradeBroadcast();
                            }

                            break;
                        }
                    }

                    Rc.Instance.ActiveUpgrade = null;

                    return EOpRet.Success;
                }

                // Both branches return Success. A failed finish shows only in Response.m_retCode,
                // and ActiveUpgrade is kept in that case.
                return EOpRet.Success;
            }
        }

        #endregion
    }
}

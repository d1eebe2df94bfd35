/*
 * Sends a migrate request carrying a platform type (as a byte), a platform id and a device id. On
 * reply, OnStart does nothing unless Response.m_bSuccess is set. When it is set, OnStart passes
 * the returned guid, name, coins, money, xp and vehicles to Rc.Instance.OnMigrate as a Photon
 * Hashtable.
 */
using System;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_TryMigrate : MMO.Common.Operations.Cl2Rc_TryMigrate
    {
        public static Handler SendRequest(Rc rc, EGamePlatfrom platformType, string platfromId, string deviceId, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            handler.Request.m_platfromType  = (byte)platformType;
            handler.Request.m_platfromId    = platfromId;
            handler.Request.m_deviceId      = deviceId;

            rc.RequestOperation(EType.S2Cl_TryMigrate, handler, callback, true);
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
                // A failed migration still returns Success and leaves the client's user data
                // unchanged; the outcome is only in Response.m_bSuccess.
                if (!Response.m_bSuccess)
                    return EOpRet.Success;

                // The keys are plain strings, so the compiler does not catch a typo or rename
                // here.
                Rc.Instance.OnMigrate(new ExitGames.Client.Photon.Hashtable()
                                      {
                                          { "guid",         Response.m_userGuid   },
                                          { "name",         Response.m_userName   },
                                          { "coins",        Response.m_userCoins  },
                                          { "money",        Response.m_userMoney  },
                                          { "xp",           Response.m_userXp     },
                                          { "vehicles",     Response.m_userVehicles },
                                      });

                return EOpRet.Success;
            }
        }

        #endregion
    }
}

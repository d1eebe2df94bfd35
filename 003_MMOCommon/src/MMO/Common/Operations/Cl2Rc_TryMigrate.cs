/*
 * The reception operation that ties an account on a platform to this device. The response reports
 * whether it worked and, if so, the user's guid, name, coins, money, xp and vehicle ids.
 */
namespace MMO.Common.Operations
{
    /// <summary>
    /// Moves an account from a platform id to this device.
    /// </summary>
    public class Cl2Rc_TryMigrate : Operation
    {
        /// <summary>
        /// Sent under S2Cl_TryMigrate, which is 21 in EType.
        /// </summary>
        public override EType Type { get { return EType.S2Cl_TryMigrate; } }

        public class Request
        {
            public byte m_platfromType;
            public string m_platfromId;
            public string m_deviceId;
        }

        public class Response
        {
            public bool m_bSuccess;
            public string m_userGuid;
            public string m_userName;
            public int m_userCoins;
            public int m_userMoney;
            public int m_userXp;
            public int[] m_userVehicles;
        }
    }
}

namespace MMO.Common.Operations
{
    /// <summary>
    /// Tells the reception a rewarded ad starts.
    /// </summary>
    public class Cl2Rc_StartRevardedAds : Operation
    {
        public override EType Type { get { return EType.S2Cl_StartRevardedAds; } }

        public class Request
        {
            public string m_options;
            public string m_token;
        }

        public class Response
        {
        }
    }
}

namespace MMO.Client.Unity
{
    /// <summary>
    /// Where the reception server is, as "host:port".
    /// </summary>
    public class NetSettings
    {
        public string ServerAddress { get; set; }
    }
}

using System.Threading;
using MMO.Client.Unity;

namespace Example
{
    /// <summary>
    /// Does Unity's part and no more: creates the start behaviour, calls its Start once and its
    /// Update every frame until stopped. The first argument is the server's "host:port".
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            NetClient client = new NetClient();
            if (args.Length > 0)
                client.ServerAddress = args[0];

            client.Start();
            while (true)
            {
                client.Update();
                Thread.Sleep(16);
            }
        }
    }
}

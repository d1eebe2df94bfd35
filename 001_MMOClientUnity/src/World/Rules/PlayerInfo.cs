namespace MMO.Client.Unity.World.Rules
{
    /// <summary>
    /// One player's line of the game end table.
    /// </summary>
    public class PlayerInfo
    {
        public string Id;
        public string Name;
        public int Team;
        public int Kills;
        public int Deaths;
    }
}

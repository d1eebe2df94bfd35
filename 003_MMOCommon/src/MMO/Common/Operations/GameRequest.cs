namespace MMO.Common.Operations
{
    /// <summary>
    /// Asks the reception for a game.
    /// </summary>
    public class GameRequest : Operation
    {
        public override EType Type { get { return EType.GameRequest; } }
    }
}

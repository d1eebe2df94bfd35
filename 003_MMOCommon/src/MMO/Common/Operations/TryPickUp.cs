namespace MMO.Common.Operations
{
    /// <summary>
    /// Picks up a drop.
    /// </summary>
    public class TryPickUp : Operation
    {
        public override EType Type { get { return EType.TryPickUp; } }
    }
}

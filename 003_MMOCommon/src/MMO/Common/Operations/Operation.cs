namespace MMO.Common.Operations
{
    /// <summary>
    /// Base of every operation. Those with data have nested Request and Response classes.
    /// </summary>
    public abstract class Operation
    {
        public abstract EType Type { get; }
    }
}

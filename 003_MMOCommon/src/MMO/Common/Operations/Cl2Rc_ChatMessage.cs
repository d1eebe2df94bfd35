namespace MMO.Common.Operations
{
    /// <summary>
    /// Sends a chat message.
    /// </summary>
    public class Cl2Rc_ChatMessage : Operation
    {
        public override EType Type { get { return EType.S2Cl_ChatMessage; } }
    }
}

namespace MMO.Common.Operations
{
    /// <summary>
    /// Asks for the chat state.
    /// </summary>
    public class Cl2Rc_ChatState : Operation
    {
        public override EType Type { get { return EType.S2Cl_ChatState; } }
    }
}

namespace MMO.Common.Operations
{
    /// <summary>
    /// Accepts a group request.
    /// </summary>
    public class Cl2Rc_AddToGroupSuccess : Operation
    {
        public override EType Type { get { return EType.S2Cl_AddToGroupSuccess; } }
    }
}

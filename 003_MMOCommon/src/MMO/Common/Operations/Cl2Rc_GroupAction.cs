namespace MMO.Common.Operations
{
    /// <summary>
    /// A group action.
    /// </summary>
    public class Cl2Rc_GroupAction : Operation
    {
        public override EType Type { get { return EType.S2Cl_GroupAction; } }
    }
}

namespace MMO.Common.Operations
{
    /// <summary>
    /// Asks for the server settings.
    /// </summary>
    public class Cl2Rc_GetServerVariables : Operation
    {
        public override EType Type { get { return EType.S2Cl_GetServerVariables; } }
    }
}

namespace MMO.Common.Operations
{
    /// <summary>
    /// Asks for the stocks on sale now.
    /// </summary>
    public class Cl2Rc_GetActiveStocks : Operation
    {
        public override EType Type { get { return EType.S2Cl_GetActiveStocks; } }
    }
}

namespace MMO.Common.Operations
{
    /// <summary>
    /// Asks to change vehicle.
    /// </summary>
    public class Cl2Sv_TryToChangeVehicle : Operation
    {
        public override EType Type { get { return EType.Cl2Sv_TryToChangeVehicle; } }
    }
}

/*
 * The slot change operation: it places a vehicle id in a slot number. The response gives success
 * and the slots as an array of vehicle ids.
 */
namespace MMO.Common.Operations
{
    /// <summary>
    /// Places a vehicle in a slot.
    /// </summary>
    public class Cl2Rc_TryToChangeSlot : Operation
    {
        public override EType Type { get { return EType.S2Cl_TryToChangeSlot; } }

        public class Request
        {
            public int m_vehicleId;
            public int m_slotNumber;
        }

        public class Response
        {
            public bool m_success;
            public int[] m_slots;
        }
    }
}

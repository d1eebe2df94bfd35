using MMO.Common.Operations;

namespace MMO.Client.Unity.Reseption
{
    /// <summary>
    /// The upgrade running on an item: TimeDiff seconds were left at ResponceTime (Time.time).
    /// </summary>
    public class ActiveUpgrade
    {
        public int ItemId { get; set; }
        public int VehicleId { get; set; }
        public EUpgradeType UpgradeType { get; set; }
        public int TimeDiff { get; set; }
        public int Level { get; set; }
        public float ResponceTime { get; set; }
    }
}

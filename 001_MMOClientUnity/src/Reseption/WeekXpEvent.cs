namespace MMO.Client.Unity.Reseption
{
    /// <summary>
    /// The week's xp table: Names[i] has earned Xp[i] this week.
    /// </summary>
    public class WeekXpEvent
    {
        public string[] Names { get; set; }
        public int[] Xp { get; set; }
    }
}

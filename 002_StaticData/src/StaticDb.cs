/*
 * Holds one shared Data object, which the static constructor builds and initialises before
 * StaticDb is first used, and hands out fresh vehicle records filled with default values.
 */
using StaticData;
using Sql2Cs;

public class StaticDb
{
    private static readonly Data m_data;

    public static Data Instance
    {
        get { return m_data; }
    }

    static StaticDb()
    {
        // Init runs here only once, and every later read of Instance returns this same object.
        m_data = new Data();
        m_data.Init();
    }

    public static vehicle InstantiateVehicleRecord
    {
        get
        {
            // Each get builds a new record: numeric fields start at 0, level starts at 1, and
            // string fields start null-flagged rather than empty.
            vehicle v = new vehicle()
            {
                id = new Variant<int>(0),
                attackspeed = new Variant<int>(0),
                damage = new Variant<int>(0),
                hardness = new Variant<int>(0),
                speed = new Variant<int>(0),
                upgrade_table = new Variant<string>(),
                vehicle_class = new Variant<string>(),
                name = new Variant<string>(),
                level = new Variant<int>(1),
            };

            return v;
        }
    }
}

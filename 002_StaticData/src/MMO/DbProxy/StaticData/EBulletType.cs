/*
 * An enum with two members, pinned explicitly to 1 and 2.
 */
namespace MMO.DbProxy.StaticData {
    public enum EBulletType {
        SIMPLE = 1,
        MINE = 2
    }
}

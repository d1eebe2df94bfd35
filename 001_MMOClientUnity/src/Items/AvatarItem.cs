/*
 * Avatar item that is never the local player's. It reads kill and death counts from its properties
 * by field key, giving 0 when the key is absent. A present value must be a boxed int, or the cast
 * throws.
 */
using StaticData;
using UnityEngine;
using MMO.Common;


using MMO.Client.Unity.World;

using MMO.Common.NetData;
using MMO.Client.Unity.World.Rules;


namespace MMO.Client.Unity.Items
{
    public class AvatarItem : Item
    {
        public override bool IsMine { get { return false; } }
        public int KillsStats
        {
            get
            {
                object kills;
                if (Property.TryGetValue((byte)ItemFields.KillCount, out kills))
                    return (int)kills;

                return 0;
            }
        }
        public int DeathStats
        {
            get
            {
                object death;
                if (Property.TryGetValue((byte)ItemFields.DeathCount, out death))
                    return (int)death;

                return 0;
            }
        }
        public AvatarItem(string id, EItemType type, NetGame game) : base(id, type, game)
        {
        }
    }
}

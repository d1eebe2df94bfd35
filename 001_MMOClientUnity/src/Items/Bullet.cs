/*
 * Bullet item that is built from replication data. The constructor looks up its static record by
 * the replicated weapon id and stores the caster's item id. The passed type is ignored, because
 * the base always gets EItemType.Bullet. Team and Caster look up the caster avatar on every read,
 * so they give -1 and null once that avatar is no longer in the game.
 */
using System.Collections.Generic;
using UnityEngine;
using MMO.Common;
using StaticData;

using MMO.Client.Unity.World.Objects;

using MMO.Client.Unity.World;

using MMO.Common.NetData;

namespace MMO.Client.Unity.Items
{
    public class Bullet : ForeignItem
    {
        bullet m_record;
        string m_strCasterId;

        public override int Team
        {
            get
            {
                Item caster;
                if (Game.TryGetItem(EItemType.Avatar, m_strCasterId, out caster))
                {
                    return caster.Team;
                }
                return -1;
            }
        }

        public Item Caster
        {
            get
            {
                Item caster;
                if (Game.TryGetItem(EItemType.Avatar, m_strCasterId, out caster))
                {
                    return caster;
                }
                return null;
            }
        }

        public bullet DbRecord { get { return m_record; } }

        public Bullet(string id, EItemType type, NetGame game, string strAvatarItemId, Dictionary<byte, object> replication) 
            : base(id, EItemType.Bullet, game, strAvatarItemId, replication)
        {
            m_record = StaticDb.Instance.bullet[(int)replication[(byte)ReplicationFields.WeaponId]];
            m_strCasterId = replication[(byte)ReplicationFields.CasterItemId] as string;
        }
    }
}

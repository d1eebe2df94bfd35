/*
 * Drop item that reads its drop type and count from replication data in the constructor. A missing
 * key throws, and the values must be boxed as byte and int exactly.
 */
using System.Collections.Generic;
using UnityEngine;
using MMO.Common;
using StaticData;

using MMO.Client.Unity.World.Objects;

using MMO.Client.Unity.World;

using MMO.Common.NetData;
using MMO.Client.Unity.Reseption;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Items
{
    public class Drop : ForeignItem
    {
        public readonly byte m_dropType;
        public readonly int m_dropCount;

        public Drop(string id, NetGame game, string strAvatarItemId, Dictionary<byte, object> replication) 
            : base(id, EItemType.Drop, game, strAvatarItemId, replication)
        {
            m_dropType = (byte)replication[(byte)ReplicationFields.DropType];
            m_dropCount = (int)replication[(byte)ReplicationFields.DropCount];
        }
    }
}

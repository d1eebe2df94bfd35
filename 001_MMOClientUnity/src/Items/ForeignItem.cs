/*
 * Avatar item received from the server, which may still belong to the local player. It counts as
 * mine when the game's avatar id equals the replicated avatar item id, and it never does when the
 * game has no avatar yet. It starts with weapon id 1, and property changes replace the current
 * weapon or set the alternate one. A negative alternate id clears it. IsDead is true when hit
 * points are missing or at most 0, and then TryAttack refuses without asking the weapon. Move and
 * look requests are sent with no callback and always report true.
 */
using System.Collections.Generic;
using MMO.Common;
using UnityEngine;
using MMO.Client.Unity.World.Objects;
using MMO.Client.Unity.World;
using MMO.Common.NetData;
using StaticData;
using MMO.Client.Unity.Operations;
using MMO.Client.Unity.Weapon;

namespace MMO.Client.Unity.Items
{
    public class ForeignItem : AvatarItem
    {
        BaseWeapon m_currWeapon;
        BaseWeapon m_altWeapon;
        // убит или нет
        public bool IsDead { get { if (!Property.ContainsKey((byte)ItemFields.HitPoints)) return true; return (int)Property[(byte)ItemFields.HitPoints] <= 0; }}
        bool m_bIsMine = false;
        public ForeignItem(string id, EItemType type, NetGame game, string strAvatarItemId, Dictionary<byte, object> replication)
            : base(id, type, game)
        {
            if( game.Avatar != null ) m_bIsMine = game.Avatar.Id == strAvatarItemId;

            m_currWeapon = new BaseWeapon(1, this);
            PropertyChanged += OnPropChanged;
        }

        public override bool IsMine { get { return m_bIsMine; } }

        public override bool RequestLookToPoint(Vector3 vTargetPos)
        {
            LookToPoint.SendRequest(Game, this, vTargetPos, null);
            return true;
        }

        public override bool RequestMove(Vector3 vTargetPos, Vector3 vControls, bool bMove)
        {
            Move.SendRequest(Game, this, vTargetPos, vControls, bMove, null);
            return true;
        }

        // шал атака
        public bool TryAttack(Vector3 vSpawnPos, Vector3 vDir)
        {
            if (IsDead) return false;
            return m_currWeapon.TryAttack(vSpawnPos, vDir);
        }

        void OnPropChanged(Item item, ItemFields name, object val)
        {
            if (name == ItemFields.CurrWeapon)
            {
                m_currWeapon = new BaseWeapon((int)val, this);
            }

            if (name == ItemFields.AltWeapon)
            {
                int weaponId = (int)val;
                m_altWeapon = weaponId < 0 ? null : new BaseWeapon(weaponId, this);
            }
        }
    }
}

/*
 * Item for the local player's own avatar, so IsMine is always true. It starts with weapon id 1 and
 * subscribes to property changes that replace the current weapon or set the alternate one; an
 * alternate id below zero, for example -1, leaves no alternate weapon. Move, look and explosion
 * requests are sent with no callback and report true at once, whatever the server later answers.
 * TryAttack has no dead check, unlike ForeignItem. TryAltAttack returns false while no alternate
 * weapon is set.
 */
using UnityEngine;
using MMO.Common;
using MMO.Client.Unity.Operations;
using MMO.Client.Unity.Weapon;
using ExitGames.Client.Photon;

namespace MMO.Client.Unity.Items
{
    public class MyItem : AvatarItem
    {
        BaseWeapon  m_currWeapon;
        BaseWeapon  m_altWeapon;

        public BaseWeapon CurrWeapon { get { return m_currWeapon; } }
        public BaseWeapon AltWeapon { get { return m_altWeapon; } }

        public override bool IsMine { get { return true; } }

        public MyItem(string id, EItemType type, NetGame game)
            : base(id, type, game)
        {
            PropertyChanged += OnPropChanged;

            m_currWeapon = new BaseWeapon(1, this);
        }
        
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
            return m_currWeapon.TryAttack(vSpawnPos, vDir);
        }

        public bool TryAltAttack(Vector3 vSpawnPos, Vector3 vDir)
        {
            if (m_altWeapon != null)
                return m_altWeapon.TryAttack(vSpawnPos, vDir);
            return false;
        }

        public bool TryCreateExplosion(Vector3 vPos, string bulletId)
        {
            CreateExplosion.SendRequest(Game, this, vPos, bulletId, null);
            return true;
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
                m_altWeapon = weaponId < 0 ? null : new BaseWeapon (weaponId, this);
            }
        }
    }
}

/*
 * Unity component holding the Item it shows, which only it or a subclass can set.
 */
using UnityEngine;

using MMO.Client.Unity.World.Objects;

using MMO.Client.Unity.World;
using MMO.Common;

namespace MMO.Client.Unity.Items
{
    public class ItemView : MonoBehaviour
    {
        public Item Item { get; protected set; }

        public ItemView()
        {
        }
    }
}

/*
 * Three damage animation modes: none, underground and frames.
 */
using MMO.Common;
using UnityEngine;

namespace MMO.Client.Unity.World.Objects
{
    public enum EDamageAnimMode
    {
        NONE,
        UNDERGROUND,
        FRAMES
    }
}

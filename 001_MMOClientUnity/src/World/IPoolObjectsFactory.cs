/*
 * Spawns an effect prefab at a position and rotation and returns the pooled object.
 */
using MMO.Common;
using StaticData;
using MMO.Client.Unity.Utils;
using UnityEngine;

namespace MMO.Client.Unity.World
{
    public interface IPoolObjectsFactory
    {
        ObjectInPool SpawnEffect(Transform prefab, Vector3 vPos, Quaternion qRol, float fNotUseTime);
    }
}

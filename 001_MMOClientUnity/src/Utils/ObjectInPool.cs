using UnityEngine;

namespace MMO.Client.Unity.Utils
{
    /// <summary>
    /// An object that a pool hands out and takes back.
    /// </summary>
    public class ObjectInPool : MonoBehaviour
    {
    }
}

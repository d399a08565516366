/*
 * Contract for loading a typed Unity Object from a bundle by path.
 */
using UnityEngine;

namespace I2.Loc
{
    public interface IResourceManager_Bundles
    {
        T LoadFromBundle<T>(string path) where T : Object;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the game's pools, one per Element in the inspector list, in the same order: pool 0
/// floors, 1 cut particles, 2 coins. The copies are children of this object.
/// </summary>
public class PoolCollection : MonoSingleton<PoolCollection>
{
    [SerializeField]
    List<Element> _elements;

    List<Pool> _pools;

    public override void Init()
    {
        base.Init();

        _pools = new List<Pool>();
        for (int i = 0; i < _elements.Count; i++)
            _pools.Add(new Pool(_elements[i], transform));
    }

    public static Pool GetPool(int number)
    {
        return Instance._pools[number];
    }
}

// Kept for the scripts that name it in a using directive; the pool classes are global.
namespace DynamicPooling
{
}

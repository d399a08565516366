using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool of copies made from an Element. GetElement hands out a free copy and, when every copy
/// is busy, makes one more, so the pool grows to what the game needs.
/// </summary>
public class Pool
{
    Element _element;
    Transform _parent;

    public List<PoolElement> PoolElements { get; private set; }

    public Pool(Element element, Transform parent)
    {
        _element = element;
        _parent = parent;
        PoolElements = new List<PoolElement>();

        for (int i = 0; i < _element._countElements; i++)
            CreateElement();
    }

    /// <summary>
    /// Marks the returned element busy until FreeElement is called with its transform.
    /// </summary>
    public PoolElement GetElement()
    {
        PoolElement element = null;

        for (int i = 0; i < PoolElements.Count; i++)
        {
            if (!PoolElements[i].IsBusy)
            {
                element = PoolElements[i];
                break;
            }
        }

        if (element == null)
            element = CreateElement();

        element.IsBusy = true;
        return element;
    }

    public void FreeElement(Transform transform)
    {
        for (int i = 0; i < PoolElements.Count; i++)
        {
            if (PoolElements[i]._transform == transform)
            {
                PoolElements[i].IsBusy = false;
                return;
            }
        }
    }

    PoolElement CreateElement()
    {
        Transform copy = Object.Instantiate(_element._transform);
        copy.parent = _parent;

        if (_element._disabledAfterCreate)
            copy.gameObject.SetActive(false);

        PoolElement element = ScriptableObject.CreateInstance<PoolElement>();
        element._transform = copy;
        element._script = copy.GetComponent(_element._monoBehaviour.GetType()) as MonoBehaviour;
        PoolElements.Add(element);

        return element;
    }
}

// Stand-in for NGUI's UIScrollView, UICenterOnChild and UIWrapContent: a horizontal strip that moves by drags, centres
// on the child nearest the panel's centre (instantly, no spring) and lays its children out by name.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public OnDragNotification onDragFinished;
    public OnDragNotification onStoppedMoving;

    Vector3 _panelCenter;

    /// <summary>
    /// Not NGUI: the world position where this transform stood when it woke; the centre of the visible strip.
    /// </summary>
    public Vector3 panelCenter
    {
        get { return _panelCenter; }
    }

    void Awake()
    {
        _panelCenter = transform.position;
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
    }

    /// <summary>
    /// Not NGUI: the start's drag; moves the strip horizontally, then reports the drag's end and the stop.
    /// </summary>
    public void Drag(float dx)
    {
        MoveRelative(new Vector3(dx, 0f, 0f));
        if (onDragFinished != null)
            onDragFinished();
        if (onStoppedMoving != null)
            onStoppedMoving();
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    UIScrollView _scrollView;
    GameObject _centeredObject;

    public GameObject centeredObject
    {
        get { return _centeredObject; }
    }

    void Start()
    {
        FindScrollView();
    }

    /// <summary>
    /// Finds the scroll view above this object once and recentres after each of its drags.
    /// </summary>
    void FindScrollView()
    {
        if (_scrollView != null)
            return;
        for (Transform t = transform.parent; t != null; t = t.parent)
        {
            _scrollView = t.GetComponent<UIScrollView>();
            if (_scrollView != null)
            {
                _scrollView.onDragFinished += Recenter;
                return;
            }
        }
    }

    /// <summary>
    /// Moves the scroll view so that the target stands at the panel's centre, and reports it.
    /// </summary>
    public void CenterOn(Transform target)
    {
        FindScrollView();
        if (_scrollView != null)
        {
            Transform view = _scrollView.transform;
            float offset = _scrollView.panelCenter.x - target.position.x;
            view.position = view.position + new Vector3(offset, 0f, 0f);
        }
        _centeredObject = target.gameObject;
        if (onCenter != null)
            onCenter(_centeredObject);
    }

    /// <summary>
    /// Centres on the active child nearest the panel's centre.
    /// </summary>
    public void Recenter()
    {
        FindScrollView();
        if (_scrollView == null)
            return;
        float centerX = _scrollView.panelCenter.x;
        Transform closest = null;
        float closestDistance = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeInHierarchy)
                continue;
            float distance = Mathf.Abs(child.position.x - centerX);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closest = child;
            }
        }
        if (closest != null)
            CenterOn(closest);
    }
}

public class UIWrapContent : MonoBehaviour
{
    public int itemSize = 100;
    public int maxIndex;

    /// <summary>
    /// Orders the children by name and lays them out left to right, itemSize apart.
    /// </summary>
    public void SortAlphabetically()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
            children.Add(transform.GetChild(i));
        children.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });
        for (int i = 0; i < children.Count; i++)
        {
            children[i].SetSiblingIndex(i);
            children[i].localPosition = new Vector3(i * itemSize, 0f, 0f);
        }
    }
}

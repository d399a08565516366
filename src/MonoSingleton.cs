using UnityEngine;

/// <summary>
/// Base of the scene's managers: the one object of T in the scene, reached through Instance.
/// Init runs once per object, from its Awake or from an earlier Instance call, whichever comes
/// first. After a scene load the destroyed object compares equal to null, so Instance finds the
/// new one.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    static T _instance;

    bool _isInitialized;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance != null)
                    _instance.InitOnce();
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        if (_instance == null)
            _instance = (T)this;

        InitOnce();
    }

    /// <summary>
    /// Set up of the manager. Overrides call base.Init() first.
    /// </summary>
    public virtual void Init()
    {
    }

    void InitOnce()
    {
        // The flag is raised before Init, so an Instance call made from inside Init does not run
        // it again.
        if (_isInitialized)
            return;

        _isInitialized = true;
        Init();
    }
}

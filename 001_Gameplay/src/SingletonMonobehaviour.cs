/*
 * Gives each T one instance that is kept across scene loads and created on the first read of
 * Instance if none exists. Later copies destroy their own object in Awake.
 */
using UnityEngine;
using Zenject;

/// <summary>
/// Base class for singleton behaviours.
/// </summary>
/// <typeparam name="T">YourClass.</typeparam>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    [InjectOptional] protected readonly DiContainer _diContainer;

    private static T _instance;
    /// <summary>
    /// Static fields are separate for each closed generic type, so each T has its own instance and
    /// destroyed flag.
    /// </summary>
    private static bool _isDestroyed = false;

    public static T Instance
    {
        get
        {
            // Once the instance's OnDestroy has run, the flag stays set and Instance stops
            // creating objects, returning whatever the field holds.
            if (_instance == null && !_isDestroyed)
            {
                var go = new GameObject("~" + typeof(T).Name);
                _instance = go.AddComponent<T>();
            }

            return _instance;
        }
    }

    protected virtual void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this as T;
        DontDestroyOnLoad(gameObject);
        OnAwake();
    }

    protected virtual void OnDestroy()
    {
        if (_instance != this)
            return;
        _isDestroyed = true;
        OnReleaseResource();
    }

    protected virtual void OnAwake() { }

    protected virtual void OnReleaseResource() { }

    public static A GetInstanceAs<A>() where A : T
    {
        // Null if the instance is not an A.
        return Instance as A;
    }
}

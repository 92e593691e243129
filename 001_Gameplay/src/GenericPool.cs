/*
 * Pool of prefab instances that carry component T, made under a parent through the DI container
 * (so they get their injections). The pool starts with initialSize inactive instances; taking an
 * object activates it (making a new one when none is free), releasing it deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class GenericPool<T> where T : Component
{
    private readonly DiContainer _diContainer;
    private readonly GameObject _prefab;
    private readonly Transform _parent;

    private readonly List<T> _freeObjects = new List<T>();
    private readonly List<T> _activeObjects = new List<T>();

    public GenericPool(DiContainer diContainer, GameObject prefab, int initialSize, Transform parent)
    {
        _diContainer = diContainer;
        _prefab = prefab;
        _parent = parent;

        for (int i = 0; i < initialSize; i++)
        {
            T obj = CreateObject();
            obj.gameObject.SetActive(false);
            _freeObjects.Add(obj);
        }
    }

    public T GetObjectFromPool()
    {
        T obj;
        if (_freeObjects.Count > 0)
        {
            obj = _freeObjects[_freeObjects.Count - 1];
            _freeObjects.RemoveAt(_freeObjects.Count - 1);
        }
        else
        {
            obj = CreateObject();
        }

        _activeObjects.Add(obj);
        obj.gameObject.SetActive(true);
        return obj;
    }

    public void ReleaseObject(T obj)
    {
        if (!_activeObjects.Remove(obj))
        {
            return;
        }

        obj.gameObject.SetActive(false);
        _freeObjects.Add(obj);
    }

    public void ReleaseAllObjects()
    {
        foreach (T obj in new List<T>(_activeObjects))
        {
            ReleaseObject(obj);
        }
    }

    public List<T> GetAllActiveObjects()
    {
        return new List<T>(_activeObjects);
    }

    public int ActiveObjectsCount()
    {
        return _activeObjects.Count;
    }

    public bool IsObjectExistInPool(T obj)
    {
        return _activeObjects.Contains(obj) || _freeObjects.Contains(obj);
    }

    private T CreateObject()
    {
        return _diContainer.InstantiatePrefabForComponent<T>(_prefab, _parent);
    }
}

/*
 * Holds one instance per T in a static property without surviving scene loads. Later duplicates
 * destroy their own object in Awake, and only the registered instance clears the property on
 * destroy.
 */
using UnityEngine;

public class SceneController<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance { get; private set; }

	private void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this as T;
		OnAwake();
	}

	private void OnDestroy()
	{
		if (Instance != this)
			return;
		Instance = null;
		OnReleaseResource();
	}

	protected virtual void OnAwake(){}

	protected virtual void OnReleaseResource() {}
}

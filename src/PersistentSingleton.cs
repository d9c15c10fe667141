using UnityEngine;

/// <summary>
/// One object of T that lives across scenes. Instance finds it, or makes it when there is none; the
/// first object to wake is kept and any later copy is destroyed.
/// </summary>
public class PersistentSingleton<T> : MonoBehaviour where T : Component
{
	protected static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
				{
					GameObject obj = new GameObject(typeof(T).Name);
					_instance = obj.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
		}
		if (this == _instance)
		{
			DontDestroyOnLoad(base.gameObject);
		}
		else
		{
			Destroy(base.gameObject);
		}
	}
}

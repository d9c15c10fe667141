using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps copies of often used prefabs (the battle effects) in the scene, hidden until wanted, so
/// they are made once instead of each time.
/// </summary>
public class SLGameObjectPool : MonoBehaviour
{
	private static SLGameObjectPool instance;

	private readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	public static SLGameObjectPool Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("SLGameObjectPool").AddComponent<SLGameObjectPool>();
			}
			return instance;
		}
	}

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Makes count hidden copies of the prefab.
	/// </summary>
	public void RegisterPoolingObject(GameObject prefab, int count)
	{
		for (int i = 0; i < count; i++)
		{
			getPool(prefab).Add(makeCopy(prefab));
		}
	}

	/// <summary>
	/// A hidden copy of the prefab, made when all are in use.
	/// </summary>
	public GameObject GetPoolingObject(GameObject prefab)
	{
		List<GameObject> pool = getPool(prefab);
		pool.RemoveAll(copy => copy == null);
		foreach (GameObject copy in pool)
		{
			if (!copy.activeSelf)
			{
				return copy;
			}
		}
		GameObject made = makeCopy(prefab);
		pool.Add(made);
		return made;
	}

	private List<GameObject> getPool(GameObject prefab)
	{
		List<GameObject> pool;
		if (!pools.TryGetValue(prefab, out pool))
		{
			pool = new List<GameObject>();
			pools[prefab] = pool;
		}
		return pool;
	}

	private GameObject makeCopy(GameObject prefab)
	{
		GameObject copy = Instantiate(prefab, transform);
		copy.SetActive(false);
		return copy;
	}
}

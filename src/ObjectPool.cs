using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour
{
	public GameObject pooledObject;
	public int pooledAmount;
	private List<GameObject> pooledObjects;
	
	public bool isGrowable = true;
	
	void Start()
	{
		pooledObjects = new List<GameObject>();
		
		for (int i = 0; i < pooledAmount; ++i)
		{
			GameObject o = AddNewInstance();
			o.SetActive(false);
		}
	}
	
	/// <summary>
	/// An inactive object counts as free. Callers must activate what they get, or the next call
	/// returns the same object again.
	/// </summary>
	public GameObject GetObject()
	{
		// Check for any Objects that are not active. If so, return one.
		int i = pooledObjects.Count;
		// Loops backwards so that RemoveAt on destroyed entries does not skip the next item.
		while (i-- > 0)
		{
			// Clean up null objects at parse
			if (pooledObjects[i] == null)
			{
				pooledObjects.RemoveAt(i);
			}
			else if (!pooledObjects[i].activeInHierarchy)
			{
				return pooledObjects[i];
			}
		}
		
		// Create a new object if we can grow
		if (isGrowable)
		{
			GameObject o = AddNewInstance();
			return o;
		}
		
		// the pool is empty and cannot grow
		return null;
	}
	
	private GameObject AddNewInstance()
	{
		GameObject o = GameObject.Instantiate(pooledObject) as GameObject;
		o.transform.parent = gameObject.transform;
		pooledObjects.Add(o);
		
		return o;
	}
}

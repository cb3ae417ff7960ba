using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of inactive blood effects; an object counts as free whenever it is inactive in the
/// hierarchy.
/// </summary>
public class BloodPooler : MonoBehaviour {
	
	public static BloodPooler instance;
	public GameObject objectToPool;
	public float poolAmount;
	public bool canGrow;
	
	public List<GameObject> pooledObjects;
	
	void Awake()
	{
		// Last instance to wake wins; callers must not use it before Awake runs.
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		pooledObjects = new List<GameObject>();
		
		// A float count works here: with 2.5 the loop runs for i = 0, 1, 2 and builds three
		// objects.
		for (int i = 0; i < poolAmount; i++)
		{
			GameObject obj = (GameObject)Instantiate(objectToPool); //crée instance du gameobject
			obj.SetActive(false); //désactive l'objet tant que pas utilisé
			pooledObjects.Add(obj); //l'ajoute à la liste
		}
		
	}
	
	/// <summary>
	/// Returns the first inactive object without activating it, so the caller must activate it or
	/// it will be handed out again.
	/// </summary>
	public GameObject GetPooledObject()
	{
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			if (!pooledObjects[i].activeInHierarchy)
			{
				return pooledObjects[i]; //retourne objet inactive à la création
			}
		}
		
		// When every object is active, grows by one only if canGrow is set; otherwise the caller
		// gets null and must check for it.
		if (canGrow)
		{
			GameObject obj = (GameObject)Instantiate(objectToPool);
			obj.SetActive(false);
			pooledObjects.Add(obj);
			return obj;
		}
		
		return null; //ne retourne rien si ne respecte pas les codintions au dessus
	}
} //class BloodPooler

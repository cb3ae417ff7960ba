/*
 * Keeps reusable inactive copies of one prefab. Awake publishes the component as instance, and
 * Start fills the pool. An object counts as free while it is inactive, so a caller activates it to
 * use it and deactivates it to hand it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    public static ObjectPool instance;

    public GameObject objectToPool;
    public float poolAmount;
    public bool canGrow = false;
    public List<GameObject> pooledObjects;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        pooledObjects = new List<GameObject>();
        // poolAmount is a float, so a fractional count rounds up: 2.5 creates three objects.
        for (int i = 0; i < poolAmount; i++)
        {
            GameObject obj = (GameObject)Instantiate(objectToPool);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    public GameObject GetPooledObject ()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if(!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        // With canGrow off and every object active, the caller gets null.
        if (canGrow)
        {
            GameObject obj = Instantiate(objectToPool) as GameObject;
            obj.SetActive(false);
            pooledObjects.Add(obj);
            return obj;
        }
        else
            
        return null;
    }

    
}

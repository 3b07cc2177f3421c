/*
 * Keeps a set of copies of one prefab, made inactive in Start, and hands them out and takes them
 * back through static methods on the single instance. Each copy's index is its slot in
 * gameObjects, and freeObjects holds the slots of inactive copies, which are reused from the
 * front. When no slot is free, a new copy is made and appended, so the pool can grow past max. The
 * static methods go through Instance, which is set only in Start, so they need Start to have run
 * first.
 */
using UnityEngine;
using System.Collections.Generic;

public class AHPool : MonoBehaviour {

    public int max;

	public GameObject prefab;

	List<AHPoolPrefab> gameObjects = new List<AHPoolPrefab>();
	List<int> freeObjects = new List<int>();
	
	static AHPool Instance=null;
	
	static public AHPoolPrefab InstantiateObject()
	{
	    if(Instance.freeObjects.Count>0)
		{
		   AHPoolPrefab go = Instance.gameObjects[Instance.freeObjects[0]];
		   Instance.freeObjects.RemoveAt(0);
		   go.gameObject.active = true;
		   return go;
		}
		
		GameObject newGo = Instantiate(Instance.prefab) as GameObject;
		AHPoolPrefab poolPrefab = newGo.GetComponent<AHPoolPrefab>();
		
		Instance.gameObjects.Add(poolPrefab);
		// The new copy's index is its list position, matching the numbering from Start. It stays
		// active and is not put in freeObjects until it is returned.
		poolPrefab.index = Instance.gameObjects.Count-1;
		
		return poolPrefab;
	}
	
	static public void DestroyObject(AHPoolPrefab obj)
	{
	   if(Instance.freeObjects.Contains(obj.index))
	   {
	       Debug.Log("Free Pool already contains this object");
	   }
	   // The transform is reset so the next caller gets the copy at the origin with identity
	   // rotation and unit scale.
	   obj.transform.position = Vector3.zero;
	   obj.transform.rotation = Quaternion.identity;
	   obj.transform.localScale = new Vector3(1f,1f,1f);
	   obj.gameObject.active = false;
	   Instance.freeObjects.Add(obj.index);
	
	}
	
	static public void DestroyAllObject()
	{
		foreach(AHPoolPrefab item in Instance.gameObjects)
		{
		   item.transform.position = Vector3.zero;
		   item.transform.rotation = Quaternion.identity;
		   item.transform.localScale = new Vector3(1f,1f,1f);
		   item.gameObject.active = false;
		   // The Contains check keeps each slot in the free list at most once, even for copies
		   // that were already returned.
		   if(!Instance.freeObjects.Contains(item.index))
		   Instance.freeObjects.Add(item.index);
		}	
	}
	
	// Use this for initialization
	void Start () {
	     Instance = this;
	    for(int i=0;i<max;++i)
		{
		    GameObject newGo = Instantiate(prefab) as GameObject;
			AHPoolPrefab poolPrefab = newGo.GetComponent<AHPoolPrefab>();
			poolPrefab.index = i;
			newGo.active = false;
			gameObjects.Add(poolPrefab);
			freeObjects.Add(i);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

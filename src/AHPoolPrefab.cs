using UnityEngine;

public class AHPoolPrefab: MonoBehaviour {


	/// <summary>
	/// Stays -1 until a pool assigns the object's slot in its list.
	/// </summary>
	public int index=-1;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;
using System.Collections.Generic;

public class AHShootWall : MonoBehaviour {

	public Transform[] players;



	/// <summary>
	/// This makes `difficulty` random draws, and repeated draws collapse, so fewer players can
	/// show. Integer Random.Range excludes its upper bound, so the draws give indices 0..Length-1.
	/// </summary>
	public void SetDifficulty(int difficulty)
	{
    	List<int> indexPlayers = new List<int>();
		for(int i=0;i<difficulty;++i)
		{
			indexPlayers.Add(Random.Range(0,players.Length));
		}

	    for(int i=0;i<players.Length;++i)
	    {
		    players[i].gameObject.SetActive(indexPlayers.Contains(i));

		    if(indexPlayers.Contains(i))
		    {
		    	players[i].gameObject.animation.Play("Idle2");
			}
		
	    }

    }
	// Use this for initialization

	void OnEnable () 
	{
		
	}
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

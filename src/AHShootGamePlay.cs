using UnityEngine;

/// <summary>
/// Its Start and Update do nothing, so this component carries no game logic.
/// </summary>
public class AHShootGamePlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

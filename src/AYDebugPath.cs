using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Debug Path
/// </summary>
public class AYDebugPath : MonoBehaviour {

    private List<Vector3> positions = new List<Vector3>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Adds one cube per frame and never destroys it; collider off so markers never collide.
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
        go.collider.enabled = false;

        go.transform.position = this.transform.position;
        go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
	}
}

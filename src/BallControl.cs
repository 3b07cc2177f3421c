using UnityEngine;

/// <summary>
/// Ball control.
/// </summary>
public class BallControl : MonoBehaviour {

    public GameObject highLight;

    private void MouseIsOver(GameObject go) {
        // The hovered object's name must be an integer; int.Parse throws FormatException
        // otherwise.
        int index = int.Parse(go.name);

        Debug.Log(index);

        this.highLight.transform.localRotation = go.transform.parent.localRotation;
        
    }

    // Use this for initialization
    void Start() {
	
	}
	
	// Update is called once per frame
	void Update() {
	
	}
}

using UnityEngine;

/// <summary>
/// Test anim move.
/// </summary>
public class TestAnimMove : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Moves 5 units per second along world forward, independent of frame rate.
        this.transform.position += Vector3.forward * Time.deltaTime * 5;
    }
}

using UnityEngine;

/// <summary>
/// Physics test
/// </summary>
public class PhysicTest : MonoBehaviour {

    public float timeToCollide = 0;
    public float fixedTimeToCollide = 0;

    public int index = 0;

    private bool isCollide = false;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (!isCollide) {
            timeToCollide += Time.deltaTime;
        }
    }

    void FixedUpdate() {
        if (!isCollide) {
            // Counts fixed steps before contact, so fixedTimeToCollide equals index times
            // fixedDeltaTime while the step stays constant.
            this.index += 1;
            this.fixedTimeToCollide += Time.fixedDeltaTime;
        }
    }

    void OnCollisionEnter(Collision collision) {
        isCollide = true;
    }
}

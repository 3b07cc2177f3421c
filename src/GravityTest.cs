/*
 * Drops the object under gravity integrated by hand and compares elapsed frame time with elapsed
 * fixed-step time until it reaches a height of zero or collides.
 */
using UnityEngine;

/// <summary>
/// Gravity test.
/// </summary>
public class GravityTest : MonoBehaviour {

    public float timeToCollide = 0;
    public float fixedTimeToCollide = 0;

    private bool isCollide = false;

    private float v = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!isCollide) {
            timeToCollide += Time.deltaTime;
        }
	}

    void FixedUpdate() {
        if (isCollide) {
            return;
        }

        fixedTimeToCollide += Time.fixedDeltaTime;

        // Velocity updates before position, so with a 0.02 step the first step gives v of -0.1962
        // and moves the object by -0.003924.
        this.v -= 9.81f * Time.fixedDeltaTime;
        this.transform.position += Vector3.up * v * Time.fixedDeltaTime;
        if (this.transform.position.y <= 0) {
            isCollide = true;
        }
    }

    void OnCollisionEnter(Collision collision) {
       isCollide = true;
    }
}

/*
 * Shows the result of a shot with particles: PlayGoalAnim and PlayMissedAnim each hide the other
 * effect's object, activate and play their own, set playAnim, and reset currentTime to zero.
 */
using UnityEngine;

/// <summary>
/// UI shoot.
/// </summary>
public class AYUIShoot : MonoBehaviour {

    public UILabel label;
    public ParticleSystem goalParticale;

    public ParticleSystem missedParticle;

    private bool playAnim = false;

    private Vector3 finalScale;

    private Vector3 initialScale = Vector3.one;

    private float currentTime = 0;


    public void PlayGoalAnim() {
        this.playAnim = true;
        this.currentTime = 0;
        // Deactivating the other effect first keeps a goal and a miss from showing at once when
        // the calls alternate.
        this.missedParticle.gameObject.SetActive(false);
        this.goalParticale.gameObject.SetActive(true);
        this.goalParticale.Play();
    }

    public void PlayMissedAnim() {
        this.playAnim = true;
        this.currentTime = 0;
        this.goalParticale.gameObject.SetActive(false);
        this.missedParticle.gameObject.SetActive(true);
        this.missedParticle.Play();
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}

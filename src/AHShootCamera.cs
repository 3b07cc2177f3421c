using UnityEngine;

/// <summary>
/// Follows the ball during a replay. It also mutes or unmutes four sources from a flag that
/// OnActivate toggles.
/// </summary>
public class AHShootCamera : MonoBehaviour 
{
	public AHShootBall ball;
	
	bool soundOff;
	
	public AudioSource sd1;
	public AudioSource sd2;
	public AudioSource sd3;
	public AudioSource sd4;
	
	void Start () 
	{
		sd1.mute = false;
		sd2.mute = false;
		sd3.mute = false;
		sd4.mute = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// Sources play while soundOff is false, its starting value, and are muted after an odd
		// number of OnActivate calls.
		if(soundOff == false)
		{
			sd1.mute = false;
			sd2.mute = false;
			sd3.mute = false;
			sd4.mute = false;
		}
		else
		{
			sd1.mute = true;
			sd2.mute = true;
			sd3.mute = true;
			sd4.mute = true;
		}
		
		if(ball != null && ball.isShooting)
		{
			Vector3 dir = (ball.transform.position - transform.position).normalized;
			if(transform.position.y<10)
			{
				// Climbs about 6 units per second, plus a drift toward the ball, until y reaches
				// 10.
				transform.position+= (Vector3.up*6+dir)*Time.deltaTime;
			}
			transform.rotation = Quaternion.LookRotation(dir);
		}
	}
	
	void OnActivate()
	{
		soundOff = !soundOff;
	}
}

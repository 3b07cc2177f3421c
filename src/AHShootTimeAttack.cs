/*
 * Counts a 45-second clock down on a label and adds five seconds per goal. The clock only runs
 * while finishingShoot returns true, and it sets game over at zero.
 */
using UnityEngine;

public class AHShootTimeAttack : MonoBehaviour {

	public UILabel timer;
	private float time;

	void GoalCallBack(){
		time+=5f;
	}

	string TimeToString(){
		int seconds = (int)time;
	    // For time 12.347, seconds is 12 and hundredths is 34, so the label shows "12:34".
	    int hundredths=(int)((time-seconds)*100);
		if(hundredths<0){
			hundredths=0;
		}
		return seconds.ToString("D2")+":"+hundredths.ToString("D2");
	}

	// Use this for initialization
	void Start () {
		AHShootBall.Instance.RegisterOnGoal(GoalCallBack);
		timer.gameObject.SetActive(true);
		time = 45f;
		timer.text = TimeToString();
	}
	
	// Update is called once per frame
	void Update () {
		if(!AHShootBall.Instance.finishingShoot()){
			return;
		}

		time -= Time.deltaTime;
		timer.text = TimeToString();

		if(time<=0){
			time=0f;
			GameManager.gameOver = true;
		}
	}
}

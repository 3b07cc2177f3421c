using UnityEngine;

public class AHShootTimeAttack : MonoBehaviour {

	public UILabel timer;
	private float time;

	void GoalCallBack(){
		time+=5f;
	}

	/// <summary>
	/// Whole seconds go before the colon and hundredths after, so 12.34 becomes "12:34".
	/// </summary>
	string TimeToString(){
		int min = (int)time;
	    int sec=(int)((time-min)*100);
		if(sec<0){
			sec=0;
		}
		return min.ToString("D2")+":"+sec.ToString("D2");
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
		// The clock runs only while finishingShoot() returns true.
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

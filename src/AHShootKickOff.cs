/*
 * Shows a row of life sprites with the first nbLive active. A goal turns on the next sprite, up to
 * the list length. A miss turns off the last active one, and a miss with no lives left sets the
 * static game-over flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class AHShootKickOff : MonoBehaviour {

	public List<UISprite> lives = new List<UISprite>();
	private int nbLive=1;

	void GoalCallBack(){
		if(nbLive<lives.Count){
			lives[nbLive].gameObject.SetActive(true);
			nbLive++;
	    }
	}

	void MissCallBack(){
		if(nbLive>0){
			nbLive--;
			lives[nbLive].gameObject.SetActive(false);
		}else{
			GameManager.gameOver = true;
		}

	}

	// Use this for initialization
	void Start () {
		AHShootBall.Instance.RegisterOnGoal(GoalCallBack);
		AHShootBall.Instance.RegisterOnMiss(MissCallBack);
		for(int i=0;i<lives.Count;++i){
		   if(i<nbLive){
			 lives[i].gameObject.SetActive(true);	
		   }else{
			 lives[i].gameObject.SetActive(false);	
		   }
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

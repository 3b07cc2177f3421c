/*
 * Drives a goalkeeper that dives toward a shot. BallCheck takes the ball's height, lateral
 * position and travel time, then picks a dive clip by zone. It also works out a target position
 * and timeFactor, the clip length divided by the travel time. Each frame UpdateGame slides the
 * parent toward the target over that time, and Move starts the clip once the time left equals the
 * clip length, so the dive ends as the ball arrives. Start must run before BallCheck, because it
 * fills animationTimes and records the rest position.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gardien: MonoBehaviour {

	public delegate void UPDATEFUNCTION();

	UPDATEFUNCTION updateFunction;
	

	public AHShootBall ball;
	public Transform initleftHand;
	public Transform leftHand;
	public Transform rightHand;
	
	private Vector3 initialPosition = Vector3.zero;

	private bool ballCheck;

	public float ballZ;
	private float ballY;

	private float timeFactor = 0.05f; 

	void Update(){
		// The keeper turns to face cameraPos every frame, before the current update step runs.
		transform.LookAt(cameraPos);

		if(updateFunction!=null)
		   updateFunction();
	}

	void LateUpdate(){
		if(Time.timeScale!=1)
		return;
	}

	private string animationToPlay = string.Empty;


	string[] animationNames = new string[]{ "Rzone01_0",
                                            "Rzone02_0",
                                            "Rzone03_0",
                                            "Rzone04_0",
                                            "Lzone01_0",
                                            "Lzone02_0",
                                            "Lzone03_0",
                                            "Lzone04_0",
                                            "Rzone00-down_0",
                                            "Rzone00-up_0" ,
                                            "Rzone-Middle",
                                            "Rzone00-nice-up",
                                            "idle02"};
	
	/// <summary>
	/// This maps each clip name to its length. BallCheck looks up the chosen name here, so every
	/// name it can pick must appear in animationNames.
	/// </summary>
	Dictionary<string,float> animationTimes = new Dictionary<string, float>();

	void PlayAnimation(string anim){
	   // Playing at half speed makes a clip last twice its stored length. Move sets the speed back
	   // to 1 before a dive.
	   animation[anim].speed = 0.5f;
       animation.Play(anim);
	}

	public void ResetKeeper()
	{
	    // The parent goes back to the rest position and the dive flags are cleared, so no movement
	    // or dive runs until the next BallCheck.
	    transform.parent.transform.localPosition = initialPosition;
		currenttime = 0;
		goalMove = false;
		ballCheck = false;
		animation.Play("idle02");
	}

	void PlaySpeedAnimation(float spd){
	   animation["Rzone00-down_0"].speed = spd;
       animation.Play("Rzone00-down_0");
	}



	private float animationTime = 4f/3f;

	float timeShoot;
	float movingTime;

    private Vector3 movingPosition;
	public Transform cameraPos;


	public Transform[] animationOffSets;


	public void StopAnimation(){
	   animation.Stop();	
	}
	public float DistanceToBall(){
	   // Only the x axis is compared, so height and depth are ignored.
	   return Mathf.Abs(ball.transform.position.x - transform.parent.transform.position.x);
	}

	public static Gardien Instance=null;

	public void BallCheck(float bY,float bZ,float ts){

	    // The parent is returned to rest first, so the target below is measured from the same
	    // point that UpdateGame interpolates from.
	    transform.parent.transform.localPosition = initialPosition;
		ballCheck = true;
		ballZ = bZ;
		ballY = bY;

	    currenttime = 0;

		timeShoot =ts;

		// A shot wider than 5 either way gets no dive. ballZ becomes 0, which selects idle02 and
		// skips the timing block, and the cleared ballCheck stops UpdateGame from moving the
		// keeper.
		if(ballZ<-5.0f || ballZ>5.0f)
		{
		  ballZ = 0f;
		  goalMove = true;
		  ballCheck = false;
		}

		// The zones are split at z -3, -0.5, 0.5, 3 and 5, with height split at 1.5. For example,
		// ballZ -2 with ballY 1.0 picks Rzone02_0 with animIndex 0. animIndex selects the entry in
		// animationOffSets.
		int animIndex = 0;
		if(ballZ<-3)
		{
			if(ballY>1.5f){
			animationToPlay = "Rzone03_0";
  			   animIndex = 3;
			}else{
 			 animationToPlay = "Rzone02_0";
    			 animIndex = 1;
			}

		}else if(ballZ<-0.5f)
		{
		     if(ballY>1.5f){
			    animationToPlay = "Rzone03_0";
    			  animIndex = 2;
			}else{
			    animationToPlay = "Rzone02_0";
                   animIndex = 0;		
			}
			
		}else if(ballZ<0.5f)
		{
		     
		     if(ballZ != 0)
			 {
				if(ballY>1.5f){
					  animationToPlay = "Lzone03_0";
				}else if(ballY>0.8f){
					  animationToPlay = "Rzone-Middle";
				}else{
					  animationToPlay = "Rzone00-down_0";
				}

			 }else{
			  animationToPlay = "idle02";
			 }
			  
		}else if(ballZ<3)
		{
		    if(ballY>1.5f){
  			   animationToPlay = "Lzone03_0";
  			     animIndex = 6;
			}else{
			   animationToPlay = "Lzone01_0";
  			     animIndex = 4;
			}
		}else if(ballZ<=5)
		{

		     if(ballY>1.5f){
			    animationToPlay = "Lzone03_0";
  			    animIndex = 7;
			}else{
			    animationToPlay = "Lzone02_0";
  			    animIndex = 5;
			}			
		}

		if(ballZ != 0 )
		{
		    // For a 1.2 s clip and a 2 s shot, timeFactor is 0.6. Move then starts the clip at 2 -
		    // 0.6*2 = 0.8 s.
		    timeFactor = animationTimes[animationToPlay]/timeShoot;

			Debug.Log("timeFactor "+timeFactor.ToString()+" "+animationToPlay+" "+timeShoot.ToString());
		   if(animationToPlay == "Rzone00-down_0" || animationToPlay == "Rzone00-up_0" || animationToPlay == "Lzone03_0" || animationToPlay == "Rzone-Middle")
		   {
		       // For these clips the target is the ball's z scaled by 1.01, with no offset
		       // transform added.
		       movingPosition =  transform.parent.transform.localPosition + Vector3.forward*ballZ*1.01f;
		   }else{
             
			  if(timeFactor * timeShoot > animationTimes[animationToPlay])
			  {
		         movingTime = (timeFactor*timeShoot);
		         
		      }else{
		         movingTime = 0f;
		      }

			  if(animIndex<4)
			  {
					// The target is the ball's z plus the world z of the chosen offset transform.
					movingPosition = transform.parent.transform.localPosition + Vector3.forward*ballZ+animationOffSets[animIndex].position.z*Vector3.forward;
 			   }else{
					movingPosition = transform.parent.transform.localPosition + Vector3.forward*ballZ+animationOffSets[animIndex].position.z*Vector3.forward;
				}	  
		   }
		}

		Debug.Log(animationToPlay);

		// The idle clip keeps playing until Move starts the dive.
		animation.Play("idle02");

	}


   float currenttime;


   private bool goalMove;

   void Move () {
       
       // The dive starts once the elapsed time reaches the shot time minus the clip length. After
       // that goalMove stops further calls.
       if(currenttime>=timeShoot-((timeFactor)*timeShoot))
       {
         goalMove=true;

         animation[animationToPlay].speed = 1f;
		 animation.Play(animationToPlay);

	   }
   }

private float currenttime2;

void UpdateGame(){
   // Nothing advances while the time scale is not 1, for example when the quit menu has set it to
   // 0.
   if(Time.timeScale!=1)
   return;
   
   if(!goalMove && ballCheck)
   {

    Move();
   }


  if(goalMove && Input.GetKeyDown(KeyCode.R))
   {
   }

  if(ballCheck)
	{
	currenttime += Time.deltaTime/Time.timeScale;

		Vector3 direction = (movingPosition-initialPosition).normalized;

if(currenttime < timeShoot)
{
	float dist = (movingPosition-initialPosition).magnitude;
	
    currenttime2 = currenttime-timeShoot*(1f-timeFactor);

    // The movement is linear. With dist 3, timeShoot 2 and currenttime 1, the parent is 3*0.5*1.02
    // = 1.53 along the direction. Once currenttime reaches timeShoot, the last position stays.
    transform.parent.transform.localPosition = initialPosition + direction*dist*currenttime/timeShoot*1.02f;	
}

	}
}

    void Start()
	{
		Instance = this;
		Debug.Log("animation length "+animation.GetClipCount().ToString());
		
		foreach(string item in animationNames)
		{
		  Debug.Log(item);
		  
		  // Every name in animationNames needs a state on the Animation component for this lookup,
		  // and the names must be distinct for Add.
		  Debug.Log(" "+animation[item].clip.length.ToString());
		   animationTimes.Add(item,animation[item].clip.length);
		}

		Debug.Log("Lzone01 "+animation["Lzone01_0"].clip.length);
		
		// This is the rest position that BallCheck and ResetKeeper restore and that UpdateGame
		// measures from.
		initialPosition = transform.parent.transform.localPosition;
		updateFunction = UpdateGame;
	}
	
}

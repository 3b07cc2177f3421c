/*
 * Pre-flies a shot on a hidden ball at 30 times normal speed, recording a sample each physics step
 * for AHShootBall to replay. AddForceAtPosition resets and launches it. FixedUpdate records
 * samples, adds a spin force and checks the stop conditions. Trigger and collision callbacks can
 * also end the run. Each ending sets isSimulatingFinish and restores normal time.
 */
using UnityEngine;
using System.Collections.Generic;

public class AHSimulationBall : MonoBehaviour 
{
	public bool isSimulatingFinish;
	public bool isGoal;
	
	bool isSimulating;
	bool isExitInitialPos;
	Vector3 initPosition;
	float currentime;

	public class SimulationData
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float time;
		
		public SimulationData(Vector3 pos,Quaternion rot, Vector3 vel,Vector3 angVel, float t)
		{
			position = pos;
			rotation = rot;
			velocity = vel;
			angularVelocity = angVel;
			time = t;
		}
	}
	public List<SimulationData> path = new List<SimulationData>();
	/// <summary>
	/// The sample index where GoalTrigger was last entered, or else the last sample at a speed or
	/// region stop; -1 otherwise.
	/// </summary>
	public int indexGoalSimData = -1;
	
	public void AddForceAtPosition(Vector3 initialPosition,Vector3 force, Vector3 position, float torque)
	{
		initPosition = initialPosition;
		transform.position = initialPosition;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		isSimulatingFinish = false;
		isSimulating = true;
		isExitInitialPos = false;
		currentime = 0;
		indexGoalSimData = -1;
		path.Clear();
		rigidbody.AddForceAtPosition(force,position);
		// Physics steps keep their game-time length, so the recording matches the later replay
		// while taking a thirtieth of the real time.
		Time.timeScale = 30f;
		isGoal = false;
	}

	void Start () 
	{
		rigidbody.SetDensity(82.873f);
		Time.timeScale = 1f;
	}
	// Update is called once per frame
	void Update ()
	{
	
	}

	void FixedUpdate()
	{
		if(!isSimulating)
			return;

		// With a fixedDeltaTime of 0.02, the 50th sample is stamped 1.0 second.
		currentime += Time.fixedDeltaTime;
		float maxTorque = 0.001012f;
		// The sample is taken before this step's forces act.
		path.Add( new SimulationData(transform.position,transform.rotation,rigidbody.velocity,rigidbody.angularVelocity,currentime));
		Vector3 force  = Vector3.Cross(rigidbody.angularVelocity, rigidbody.velocity)*maxTorque;
		
		rigidbody.AddForce(force*10);
		// The first step runs before the launch force has taken effect, so the slow check only
		// starts after the ball leaves its start trigger.
		if(isExitInitialPos)
		{
			if(rigidbody.velocity.magnitude<2)
			{
				Debug.Log("VERY SLOWWWWWWWWWWWWWWWWWWWWWWW");
				if(indexGoalSimData==-1)
				{
					indexGoalSimData = path.Count-1;
				}
				currentime = 0;
				isSimulatingFinish = true;
				isSimulating = false;
				Time.timeScale = 1f;
			}
		}
		// Ends in a fixed band of x values or 50 units from the start.
		if((transform.position.x<-52 && transform.position.x>-60 )|| (initPosition-transform.position).magnitude>50)
		{
			if(indexGoalSimData==-1)
			{
				indexGoalSimData = path.Count-1;
			}
			currentime = 0;
			isSimulatingFinish = true;
			isSimulating = false;
			Time.timeScale = 1f;			
		}
	}
	
	
	void OnTriggerEnter(Collider col)
	{
		if(col.name =="Collider")
		{
			currentime = 0;
			isSimulatingFinish = true;
			isSimulating = false;
			Time.timeScale = 1f;			
			Debug.Log("OnTriggerEnter Collider");
		}
		else if(col.name =="GoalTrigger")
		{
			// A later entry overwrites an earlier one.
			indexGoalSimData = path.Count-1;
			Debug.Log("OnTriggerEnter GoalTrigger");
		}
	}	
	
	void OnTriggerExit(Collider col)
	{
		if(col.name =="GlobalTrigger")
		{
			currentime = 0;
			isSimulatingFinish = true;
			isSimulating = false;
			Time.timeScale = 1f;			
			Debug.Log("OnTriggerExit GlobaleTrigger");
		}
		else if(col.name =="BallInitialPosition")
		{
			isExitInitialPos = true;
		}
	}

	void OnCollisionEnter(Collision col) 
	{
		if(col.collider.tag == "KeeperCollider")
		{
			currentime = 0;
			isSimulatingFinish = true;
			isSimulating = false;
			Time.timeScale = 1f;			
			Debug.Log("OnCollisionEnter KeeperCollider");
		}
		else if(col.gameObject.layer == 11)
		{
			currentime = 0;
			isSimulatingFinish = true;
			isSimulating = false;
			Time.timeScale = 1f;			
			Debug.Log("OnCollisionEnter 11");
		}
	}
}

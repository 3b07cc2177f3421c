/*
 * Runs a free-kick round as a precompute-then-replay loop. A swipe starting on the ball is reduced
 * to a launch vector and handed to an AHSimulationBall, which flies a hidden copy at high time
 * scale and records its path. When that finishes, the keeper is told where and when the ball
 * reaches goal, and FixedUpdate replays the recorded velocities on this ball. Triggers and
 * collisions cut the replay short and pick the goal or miss outcome. Once the replay has ended and
 * the whistle sounds are silent, the miss callbacks run or the goal counter rises, and ResetBall
 * sets up the next shot. Start installs InitBall, which runs once and then switches Update to
 * UpdateBall.
 */
using UnityEngine;
using System.Collections.Generic;

public class AHShootBall : MonoBehaviour
{
	public delegate void CALLBACKFUNCTION();
	/// <summary>
	/// Callbacks are not de-duplicated; one registered twice runs twice. Goal callbacks run from
	/// OnTriggerEnter, miss callbacks from UpdateBall once the replay has ended without a goal.
	/// </summary>
	private List<CALLBACKFUNCTION> OnGoalCallbacks = new List<CALLBACKFUNCTION>();
	private List<CALLBACKFUNCTION> OnMissCallbacks = new List<CALLBACKFUNCTION>();
	public delegate void UPDATEFUNCTION();
	
	/// <summary>
	/// Update calls whatever this holds each frame and does nothing while it is null.
	/// </summary>
	UPDATEFUNCTION updateFunction;
	public static AHShootBall Instance;

	public Camera camera2D;
	public GameObject ballControl;
	public GameObject inputCollider;
	public AudioClip kick;
	public AudioClip hitNet;
	public AudioClip hitBar;
	public GameObject goal;
	public GameObject whouuu;
	public GameObject crowd;
	public GameObject crowd2;
	
	public Transform initialPositionTrigger;
	public Transform initialPosition;
	
	public Transform cameraTarget;
	public AHSimulationBall sBall;
	public Camera mainCamera;
	public bool tutorial;
	public AYUIShoot aYUIShoot;
	
	public void RegisterOnGoal(CALLBACKFUNCTION callback){	OnGoalCallbacks.Add(callback);}
	public void RegisterOnMiss(CALLBACKFUNCTION callback){	OnMissCallbacks.Add(callback);}
	bool isGoal;


	float shootForce = 1f;
	Vector3 shootPosition;
	Vector3 minima;
	Vector3 maxima;
	float maxDeviation;
	public bool isShooting;
	/// <summary>
	/// -1 means no replay. 0 up to path.Count-1 is the next recorded sample to apply, and
	/// path.Count means the replay is over.
	/// </summary>
	int indexSimulation = -1;
	bool isCollidingBall;
	List<Vector3> pathPoints = new List<Vector3>();
	Vector3 dir = Vector3.one;
	Vector3 ballDirection = Vector3.one;
	Transform players;
	public List<Transform> Initial20m = new List<Transform>();
	public List<Transform> Initial22m = new List<Transform>();
	public List<Transform> Initial26m = new List<Transform>();
	public List<Transform> Initial30m = new List<Transform>();
	public List<Transform> Players = new List<Transform>();
	/// <summary>
	/// Start fills this with the 20m, 22m, 26m and 30m lists in that order; each list must be
	/// non-empty for ResetBall's indexing.
	/// </summary>
	List<List<Transform>> InitialPositions = new List<List<Transform>>();
	int indexDistance;
	int indexAngle;
	int indexPlayers;

	void InitBall()
	{
		GameManager.lastShoot = 0;
		GameManager.goal = 0;
		ResetBall();
		updateFunction = UpdateBall;

	}
	bool isTouch;
	/// <summary>
	/// Cancels a rejected swipe without moving the ball or choosing a new spot, and re-enables the
	/// input collider.
	/// </summary>
	void ResetSameBall()
	{
		isCollidingBall = false;
		isShooting = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		indexSimulation = -1;
		inputCollider.collider.enabled = true;
	}
	void ResetBall()
	{
		transform.rotation = initialPosition.rotation;
		// int Random.Range excludes its upper bound, so both indices stay in range.
		indexDistance = Random.Range(0,InitialPositions.Count);
		indexAngle = Random.Range(0,InitialPositions[indexDistance].Count);
		initialPosition = InitialPositions[indexDistance][indexAngle];
		initialPositionTrigger.position = initialPosition.position;
		transform.position = initialPosition.position;
		initialPosition.rotation = transform.rotation;
		// This local dir, not the field, drives the wall and camera placement below.
		Vector3 dir = (cameraTarget.position-initialPosition.position).normalized;
		Players[0].gameObject.SetActive(false);
		// Players[0] is the only wall ever shown. When another layout is drawn, its children's
		// local positions are copied onto Players[0]'s children, which therefore must have no more
		// children than the chosen layout.
		indexPlayers = Random.Range(0,123456)%Players.Count;
		if(indexPlayers!=0)
		{
		for(int i=0;i<Players[0].transform.GetChildCount();i++)
		{
			Players[0].transform.GetChild(i).localPosition = Players[indexPlayers].transform.GetChild(i).localPosition;
		}
		}
		players = Players[0];
		players.gameObject.SetActive(true);
		// Integer division steps difficulty every seven shots: shots 0 to 6 give 0, shots 7 to 13
		// give 1.
		players.GetComponent<AHShootWall>().SetDifficulty(GameManager.lastShoot/7);
		players.parent.transform.localPosition = transform.localPosition+dir*10f;
		// The wall's parent sits 10 units from the ball toward cameraTarget, and its local height
		// is then zeroed.
		players.parent.transform.localPosition = players.parent.transform.localPosition-Vector3.up*players.parent.transform.localPosition.y;
		// Facing the target and then turning 90 degrees about up lays the wall across the line of
		// the shot.
		players.transform.rotation = Quaternion.LookRotation(dir)*Quaternion.AngleAxis(90, Vector3.up);
		isCollidingBall = false;
		isShooting = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		indexSimulation = -1;
		mainCamera.transform.position = Vector3.up*0.3f + initialPosition.position - dir*2;
		mainCamera.transform.rotation = Quaternion.LookRotation(dir,Vector3.up);
		Gardien.Instance.ResetKeeper();
		inputCollider.collider.enabled = true;
	}
	/// <summary>
	/// True when no replay is running and, with sound on, neither the goal nor the whouuu clip is
	/// still playing.
	/// </summary>
	public bool finishingShoot()
	{
		if(GameManager.SoundOn == true)
		{
			return (indexSimulation == -1 && !whouuu.audio.isPlaying && !goal.audio.isPlaying);
		}
		else
		{
			return (indexSimulation == -1 );
		}
	}
	void UpdateBall()
	{
		// AHSimulationBall sets the time scale to 30 while it runs, so input is ignored during the
		// precompute.
		if(Time.timeScale!=1f)
			return;

		if(!isShooting)
		{
			if(indexSimulation!=-1)
			{
				// The next shot waits until the replay has ended and the sounds have finished.
				if(indexSimulation == sBall.path.Count && !whouuu.audio.isPlaying && !goal.audio.isPlaying)
				{
					if(!isGoal)
					{
						for (int i = 0; i < OnMissCallbacks.Count; i++) {OnMissCallbacks[i].Invoke();}
					}
					else
					{
						GameManager.goal++;
					}
					ResetBall();
				}
				else
				{
					// During a replay no new swipe is read.
					return;
				}
			}
			if(Input.GetMouseButtonDown(0))
			{
				Vector3 mousePosition =  new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1f);
				Vector3 viewportPos = Camera.main.ScreenToViewportPoint(mousePosition);
				pathPoints.Clear();
				pathPoints.Add(viewportPos);
				minima = viewportPos;
				maxima = viewportPos;
				// At the press minima and maxima are the same point, so this is 1.
				maxDeviation = Vector3.Dot(minima.normalized,maxima.normalized);
				isCollidingBall = false;
				isShooting = false;
				
				// We need to actually hit an object
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				// Only colliders on layer 13 are tested; the swipe counts only if it starts on
				// this ball or on the input collider.
				int layerBall = 1 << 13;
				if(!isCollidingBall && Physics.Raycast(ray, out hit, 1000.0f,layerBall))
				{
					if (hit.collider == this.collider || hit.collider == inputCollider.collider)
					{
						Vector3 dirCol = (hit.point-transform.position);
						{
							isCollidingBall = true;
							// The force is later applied at this point, a fixed distance from the
							// centre toward the touched spot.
							shootPosition = transform.position + dirCol.normalized*0.1092012f;
						}
					}
				}
			}
			else if (Input.GetMouseButton (0)) 
			{
				if(isCollidingBall)
				{
					Vector3 mousePosition =  new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1f);
					Vector3 viewportPos = Camera.main.ScreenToViewportPoint(mousePosition);
					
					pathPoints.Add(viewportPos);
					// minima stays at the press point, while maxima keeps the highest point of the
					// swipe so far.
					if(viewportPos.y>minima.y)
					{
						if(viewportPos.y>maxima.y)
						{
							maxima = viewportPos;
						}
					}
					// The cosine between the press point and the highest point, as vectors from
					// the viewport origin, is passed to the simulation as its torque argument.
					maxDeviation = Vector3.Dot(minima.normalized,maxima.normalized);
				}
			}
			else if(Input.GetMouseButtonUp(0))
			{
				if(isCollidingBall)
				{
					Vector3 dif = (maxima-minima);
					shootForce = Gardien.Instance.DistanceToBall();
					dif.Normalize();
					// dif.y is never negative, because maxima only moves upward. A swipe that
					// never rises leaves dif at zero and is rejected. Example: dif (0.6, 0.8)
					// passes on its height.
					if(dif.y>0.05f ||( dif.y<=0.05f && Mathf.Abs(dif.x)>0.85f))
					{
						dif.Normalize();
						float dirX = dif.x;
						float localY = 0.15f + ((maxima-minima).magnitude)* 0.28f;
						// With a swipe length of 0.5, shootForce 16 and dif (0.6, 0.8): localY =
						// 0.15 + 0.14 = 0.29, and localX = sqrt(8)*0.05 + 0.2 + 1.28 ≈ 1.62.
						float localX = Mathf.Sqrt((maxima-minima).magnitude*shootForce)*0.05f+(0.2f)+dif.y*1.6f;
						ballDirection = Camera.main.transform.forward * localX + Camera.main.transform.right*dirX*0.5f+Camera.main.transform.up*localY;
						
						sBall.gameObject.SetActive(true);
						sBall.AddForceAtPosition(initialPosition.position,ballDirection*360,shootPosition,maxDeviation);
						// Keeps new presses from hitting the input collider until a reset
						// re-enables it.
						inputCollider.collider.enabled = false;
						GameManager.lastShoot++;
					}
					else
					{
						ResetSameBall();
					}
				}
				else
				{
					ResetSameBall();
				}
				isCollidingBall = false;
			}
			// Once the simulation ends, the replay setup below runs a single time, because the
			// flag is cleared at its end.
			if(sBall.isSimulatingFinish)
			{
				// indexGoalSimData stays -1 when the simulation ended without a recorded goal
				// sample, and the keeper is then not told anything.
				if(sBall.indexGoalSimData!=-1)
				{
					float y = sBall.path[sBall.indexGoalSimData].position.y;
					float z = sBall.path[sBall.indexGoalSimData].position.z;
					float time = sBall.path[sBall.indexGoalSimData].time;
					Gardien.Instance.BallCheck(y,z,time);
				}
				// FixedUpdate starts applying samples from index 0 once isShooting is set below.
				indexSimulation = 0;
				shootPosition = Vector3.zero;
				isCollidingBall = false;
				if(GameManager.SoundOn == true)
				{
					audio.Stop();
					audio.clip = kick;
					audio.Play();
					whouuu.audio.Play();
				}
				isShooting = true;
				isGoal = false;
				sBall.isSimulatingFinish = false;
				sBall.gameObject.SetActive(false);
			}
		}
	}
	
	void Start ()
	{
		Instance = this;
		rigidbody.SetDensity(82.873f);
		InitialPositions.Add(Initial20m);
		InitialPositions.Add(Initial22m);
		InitialPositions.Add(Initial26m);
		InitialPositions.Add(Initial30m);
		sBall.gameObject.SetActive(false);
		// The object assigned as initialPosition becomes the movable trigger marker, and
		// initialPosition switches to the 20m list's first spot, because both indices are still 0.
		initialPositionTrigger = initialPosition;
		initialPosition = InitialPositions[indexDistance][indexAngle];
		initialPositionTrigger.position = initialPosition.position;
		initialPosition.rotation = transform.rotation;
		mainCamera.transform.position = Vector3.up*5f + initialPosition.position-(cameraTarget.position-initialPosition.position).normalized*1f;
		mainCamera.transform.rotation = Quaternion.LookRotation((cameraTarget.position-initialPosition.position).normalized);
		// The first Update runs InitBall, which resets the counters, places the ball through
		// ResetBall and installs UpdateBall.
		updateFunction = InitBall;
		if(GameManager.SoundOn == true)
		{
			crowd.audio.Play();
			crowd2.audio.Play();
		}
	}
	void Update()
	{
		if(updateFunction!=null)
			updateFunction();
	}

	void FixedUpdate()
	{
		// Each physics step overwrites the velocities with the next sample, so the ball retraces
		// the simulated flight step by step.
		if(isShooting && indexSimulation<sBall.path.Count)
		{
			rigidbody.velocity = sBall.path[indexSimulation].velocity;
			rigidbody.angularVelocity = sBall.path[indexSimulation].angularVelocity;
			indexSimulation++;
			if(indexSimulation == sBall.path.Count)
			{
				isShooting = false;
			}
		}
	}
	
	// Shoot callback function
	void OnTriggerEnter (Collider col) 
	{
		// isGoal is cleared before each replay, so only the first goal or out trigger of a shot
		// counts.
		if(!isGoal)
		{
			if(col.collider.name == "InsideGoalTrigger")
			{
				aYUIShoot.gameObject.SetActive(true);
				aYUIShoot.PlayGoalAnim();
				isGoal = true;
				for (int i = 0; i < OnGoalCallbacks.Count; i++) {OnGoalCallbacks[i].Invoke();}
				if(GameManager.SoundOn == true)
				{
					whouuu.audio.Stop();
					goal.audio.Play();
				}
				isShooting = false;
				rigidbody.velocity /= 2f;
			}
			else if(col.collider.name == "OutsideGoalTrigger")
			{

				aYUIShoot.gameObject.SetActive(true);
				aYUIShoot.PlayMissedAnim();
				isShooting = false;
			}
		}
	}
	
	void OnCollisionEnter(Collision col) 
	{
		if(col.collider.name == "LeftFilet" || col.collider.name == "Filet" || col.collider.name == "RightFilet" || col.collider.name == "TopFilet")
		{
			if(GameManager.SoundOn == true)
			{
				audio.Stop();
				audio.clip = hitNet;
				audio.Play();
			}
			isShooting = false;
			// Jumping to path.Count ends the replay, leaving the ball to normal physics, and lets
			// UpdateBall reset once the sounds stop.
			indexSimulation = sBall.path.Count;
		}
		else if(col.collider.name == "Left" || col.collider.name == "Right" || col.collider.name == "Top")
		{
			if(GameManager.SoundOn == true)
			{
				audio.Stop();
				audio.clip = hitBar;
				audio.Play();
			}
			isShooting = false;
			indexSimulation = sBall.path.Count;
			
			if(!isGoal)
			{
				aYUIShoot.gameObject.SetActive(true);
				aYUIShoot.PlayMissedAnim();
			}
		}
		else if(col.collider.tag == "KeeperCollider" || col.gameObject.layer == 10 || col.gameObject.layer == 12 )
		{
			isShooting = false;
			indexSimulation = sBall.path.Count;
			
			if(!isGoal)
			{
				aYUIShoot.gameObject.SetActive(true);
				aYUIShoot.PlayMissedAnim();
			}
		}
	}
}

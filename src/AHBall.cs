/*
 * Turns a mouse drag into a shot. While the button is held, each drag step either refines the
 * launch direction or, once the drag bends away from it, adds to a spin vector. On release these
 * become one force and one torque. FixedUpdate then adds a spin-dependent sideways force, and the
 * R key resets through InitShoot.
 */
using UnityEngine;
using System.Collections.Generic;

public class AHBall : MonoBehaviour
{
	public GameObject target;
	public GameObject obstacle;
	public Transform initialPosition;

	Vector3 ballDirection;
	Vector3 ballRotation;
	List<Vector3> directions = new List<Vector3>();
	List<Vector3> rotations = new List<Vector3>();
	
	int directionIndex = 1;

	bool isShooting;
	bool isDirectionPrediction;
	int rotationIndex;
	float directionCalibration;

	Vector3 lastmousePosition;

	void InitShoot()
	{
		ballDirection = Vector3.zero;
		ballRotation = Vector3.zero;
		directions.Clear();
		rotations.Clear();
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.position = initialPosition.position;
		transform.rotation = initialPosition.rotation;
		directionIndex = 1;
		rotationIndex = 0;
		isShooting = false;
		isDirectionPrediction = false;
		directionCalibration = 0f;
	}

	void Start () 
	{
		rigidbody.SetDensity(82.873f);
	}
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.R))
		{
			AHPool.DestroyAllObject();
			InitShoot();
		}
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 mousePosition =  new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1);
			// Only the direction and the point list restart per drag; ballRotation, rotations and
			// isDirectionPrediction carry over until InitShoot.
			ballDirection = Vector3.zero;
			directions.Clear();
			directions.Add(mousePosition);
			lastmousePosition = mousePosition;
		}
		else if(Input.GetMouseButton(0))
		{
			int count = directions.Count-1;
			Vector3 mousePosition =  new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1);
			Vector3 outputPos;
			Vector3 mouseVector = mousePosition-lastmousePosition;
			
			if(mouseVector.magnitude>0.01f)
			{
				// A drag step of (3, 4) gives (3, 2.5, -4): an upward step lifts the ball by half
				// the step length, a downward one adds no lift.
				outputPos = new Vector3(mouseVector.x , mouseVector.y>0?mouseVector.magnitude*0.5f:0, -mouseVector.y);
				float mouseRotation = mouseVector.x;
				float mouseCurve = -mouseVector.y;
				
				Debug.Log("worldPos " + outputPos.ToString());
				
				// count is taken before this step is added, so bending is only detected from the
				// fifth step on; a dot below 0.85 means the step turned away.
				if(count>3 && Vector3.Dot(ballDirection.normalized, outputPos.normalized)<0.85f)
				{
					rotations.Add(Vector3.forward*mouseCurve + Vector3.up * mouseRotation);
					ballRotation = (ballRotation+Vector3.forward*mouseCurve + Vector3.up * mouseRotation)*0.5f;
					isDirectionPrediction = true;
				}
				else if(count>1 && !isDirectionPrediction && directions.Count>1)
				{
					// From zero, count 2 gives 0.5n and then count 3 gives (0.5n*1.3 + n)*0.5 =
					// 0.825n for the same step n.
					ballDirection = (ballDirection*(1f + count*0.1f) + outputPos.normalized)*0.5f;
				}
				
				directions.Add(mouseVector);
				lastmousePosition = mousePosition;
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			Debug.Log("ballDirection " + ballDirection.ToString());
			isShooting = true;
			// The Vector3 converts to a Vector4 with w of zero, so the camera matrix only turns it
			// into world space.
			rigidbody.AddForce(Camera.main.cameraToWorldMatrix * ( Vector3.right * ballDirection.x
				                                                  +Vector3.forward * ballDirection.z
				                                                  +Vector3.up * ballDirection.y*2f
				                                                  )*64);
			rigidbody.AddTorque(ballRotation.normalized);
		}
		
		if(directions.Count>1)
		{
			Vector3 lastPos = directions[1];
			for(int i=2; i<directions.Count; i++)
			{
				Debug.DrawLine(lastPos,lastPos+directions[i],Color.cyan);
				lastPos = lastPos+directions[i];
			}
		}
	}

	void FixedUpdate()
	{
		if(isShooting)
		{
			float maxTorque = 0.0023f;
			// The cross product is perpendicular to both the spin axis and the travel, so spin
			// bends the flight.
			Vector3 force  = Vector3.Cross(rigidbody.angularVelocity, rigidbody.velocity)*maxTorque;
			rigidbody.AddForce(force);
		}
	}
}

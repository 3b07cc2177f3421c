using UnityEngine;
using System.Collections.Generic;

public class AHTrainingBall : MonoBehaviour {

    public enum TRAININGSTATE{
		RightFlick,
		LeftFlick,
		TopFlick,
		BottomFlick,
		FreeFlick
	}

    public delegate void UPDATEFUNCTION();
	private UPDATEFUNCTION updateFunction;

	public GameObject inputCollider;
	public Transform initialPosition;

	public Transform cameraTarget;
	public Camera mainCamera;

	public UITexture handTexture;

	public GameObject welcomePanel;

    public GameObject flickPanel;
	public UILabel flickLabel;
	private Vector3 shootPosition;

	List<Vector3> pathPoints = new List<Vector3>();
	private float shootForce = 1f;

	private Vector3 minima;
	private Vector3 maxima;

	public bool isShooting=false;
	private bool isCollidingBall = false;

	private GameObject goShootPosition;

	private TRAININGSTATE trainingState;

	private float currentMessagTime;
	private float currentWaitingTime;

	private void BeginTrainning(){
	   welcomePanel.SetActive(false);
	   handTexture.gameObject.SetActive(true);
	   handTexture.animation.Play("handFlickRight");
		#if MOBILE
		flickLabel.gameObject.SetActive(false);
		#else
		flickLabel.gameObject.SetActive(true);
		#endif
	   flickLabel.text = "Shoot the ball from the right side";
	   updateFunction = UpdateTraining;
	}

	void ResetSameBall(){
		transform.position = initialPosition.position;
		transform.rotation = initialPosition.rotation;
		isCollidingBall = false;
		isShooting = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		inputCollider.collider.enabled=true;
	}

	// Use this for initialization
	void Start () {
	    initialPosition.position = transform.position;
		initialPosition.rotation = transform.rotation;
		handTexture.gameObject.SetActive(false);

		goShootPosition = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		goShootPosition.transform.localScale = Vector3.one*0.05f;
		goShootPosition.collider.enabled = false;
		goShootPosition.SetActive(false);
		Time.timeScale = 1f;
		updateFunction = UpdateWelcome;
	}

	private void UpdateTraining () {
	   //manage shoot input
		if(Input.GetMouseButtonDown(0))
		{

			#if MOBILE
				Vector3 mousePos =  new Vector3(Input.touches[0].position.x,Input.touches[0].position.y,1f);
			#else
				Vector3 mousePos =  new Vector3(Input.mousePosition.x,Input.mousePosition.y,1f);
			#endif
			mousePos = mousePos - Vector3.right*Screen.width/2f-Vector3.up*Screen.height/2f;
			Vector3 screenPoint = mousePos.normalized;
			pathPoints.Clear();
			pathPoints.Add(screenPoint);
			minima=screenPoint;
			maxima = screenPoint;
			if(isShooting)
				ResetSameBall();
			isCollidingBall = false;
			isShooting = false;

		}
		else if(Input.GetMouseButton(0))
		{

			#if MOBILE
				Vector3 mousePos =  new Vector3(Input.touches[0].position.x,Input.touches[0].position.y,1f);
			#else
				Vector3 mousePos =  new Vector3(Input.mousePosition.x,Input.mousePosition.y,1f);
			#endif
			mousePos = mousePos - Vector3.right*Screen.width/2f-Vector3.up*Screen.height/2f;
			if(!isCollidingBall)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				Debug.DrawRay(ray.origin, ray.direction * 1000, Color.magenta);
				RaycastHit hit;

				int layerMask = 1 << 13;

				if(!isCollidingBall && Physics.Raycast(ray, out hit, 1000f, layerMask))
				{
					Vector3 offSet = (transform.position - hit.point);
					bool hasTouchedTarget = false;
					offSet -= Vector3.right*offSet.x;
					offSet.Normalize();
					
					if(trainingState == TRAININGSTATE.RightFlick)
					{
						if(Vector3.Dot(offSet,Vector3.forward)<-0.5f){
							hasTouchedTarget = true;
						}
					}
					else if(trainingState == TRAININGSTATE.LeftFlick)
					{
						if(Vector3.Dot(offSet,Vector3.forward)>0.5f){
							hasTouchedTarget = true;
						}
					}
					else if(trainingState == TRAININGSTATE.TopFlick)
					{
						if(Vector3.Dot(offSet,Vector3.up)<-0.0f){
							hasTouchedTarget = true;
						}
					}
					else if(trainingState == TRAININGSTATE.BottomFlick)
					{
						if(Vector3.Dot(offSet,Vector3.up)>0.0f){
							hasTouchedTarget = true;
						}
					}
					else
					{
						hasTouchedTarget = true;
					}
					if(hit.collider==collider || hit.collider==inputCollider.collider){
					  if(hasTouchedTarget){
					  Vector3 dvShoot = hit.point - transform.position;
								  Debug.Log("Collide with ball");
								  isCollidingBall = true;
								  shootPosition = transform.position + dvShoot.normalized*0.1092012f;

								  goShootPosition.SetActive(true);
								  goShootPosition.transform.position = shootPosition;
								  }			  
					}

						
 				}
			}
			Vector3 screenPoint = mousePos.normalized;
			pathPoints.Add(screenPoint);
			if(screenPoint.y>minima.y && screenPoint.y>maxima.y){
			  maxima = screenPoint;
			}			
			   
		}else if(Input.GetMouseButtonUp(0) &&  isCollidingBall){

				if(trainingState!=TRAININGSTATE.FreeFlick)
				{
					maxima = Vector2.up;
					minima = Vector2.zero;
				}

				Vector3 deltaFlick =  maxima - minima;
				shootForce =  (cameraTarget.position - mainCamera.transform.position).magnitude;

				if(deltaFlick.y > 0.15f || (deltaFlick.y<=0.15f && Mathf.Abs(deltaFlick.x)>0.85f) ){ 
						Debug.Log("************** "+deltaFlick.ToString());
						deltaFlick.Normalize();
						float sideFactor = deltaFlick.x;
						float upForce = 0.15f + (maxima-minima).magnitude*0.1f;
						float forwardForce = Mathf.Sqrt((maxima-minima).magnitude)*shootForce*0.05f+0.2f+deltaFlick.y*2;
						Vector3 shootDirection = (Camera.main.transform.forward*forwardForce + Camera.main.transform.right*sideFactor+Camera.main.transform.up*upForce);

					    rigidbody.AddForceAtPosition(shootDirection*200f,shootPosition);
					    goShootPosition.SetActive(false);
					    handTexture.gameObject.SetActive(false);
						isShooting = true;
						GetComponent<TrailRenderer>().time=1f;
						GetComponent<TrailRenderer>().endWidth=0.1f;
						GetComponent<TrailRenderer>().startWidth=0.05f;
						flickLabel.gameObject.SetActive(false);
						inputCollider.collider.enabled = false;
				}
	    
		}
	}

	private void UpdateWelcome () {

	}

	void UpdateWaitingShoot () {
	   currentWaitingTime += Time.deltaTime;
	   if(currentWaitingTime > 3f){
		   ResetSameBall();
		   updateFunction = UpdateTraining;
		}
	}

	void UpdateMessage () {
	   currentMessagTime += Time.deltaTime;
	   if(currentMessagTime>6f)
	   {
		    handTexture.gameObject.SetActive(true);
		   if(trainingState == TRAININGSTATE.LeftFlick){
		      #if MOBILE
				flickLabel.gameObject.SetActive(false);
			#else
				flickLabel.gameObject.SetActive(true);
			#endif
		   		
		   		flickLabel.text = "Shoot the ball from the left side";
		   		handTexture.animation.Play("handFlickLeft");
		   }else if(trainingState == TRAININGSTATE.TopFlick){
		   		#if MOBILE
				flickLabel.gameObject.SetActive(false);
			#else
				flickLabel.gameObject.SetActive(true);
			#endif
		   		flickLabel.text = "Shoot the ball from the top";
		   		handTexture.animation.Play("handFlickTop");
		   }else if(trainingState == TRAININGSTATE.BottomFlick){
		   		#if MOBILE
				flickLabel.gameObject.SetActive(false);
			#else
				flickLabel.gameObject.SetActive(true);
			#endif
		   		flickLabel.text = "Shoot the ball from the bottom";
		   		handTexture.animation.Play("handFlickBottom");
		   }
		   ResetSameBall();
		   updateFunction = UpdateTraining;  
	   }
	}

	// Update is called once per frame
	void Update () {
	    if(updateFunction!=null){
		   updateFunction();
		}
	}

	void FixedUpdate(){
	   if(isShooting)
	   {
		  float maxTorque = 0.0023f;
		  Vector3 force = Vector3.Cross(rigidbody.angularVelocity, rigidbody.velocity)*maxTorque;
		  rigidbody.AddForce(force*10f);

		}
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.name == "GoalTrigger" && isShooting)
		{
		  isShooting = false;
		  
		  if(trainingState == TRAININGSTATE.RightFlick){
			   GetComponent<TrailRenderer>().time=0.02f;
			   GetComponent<TrailRenderer>().endWidth=0.05f;
			   GetComponent<TrailRenderer>().startWidth=0.05f;
			   trainingState = TRAININGSTATE.LeftFlick;
			  flickLabel.gameObject.SetActive(true);
			  flickLabel.text = "Good try, now get ready for another shoot";
			  currentMessagTime = 0;
			  updateFunction = UpdateMessage;
		  }else if(trainingState == TRAININGSTATE.LeftFlick){
			   GetComponent<TrailRenderer>().time=0.01f;
			   GetComponent<TrailRenderer>().endWidth=0.01f;
			   GetComponent<TrailRenderer>().startWidth=0.01f;
			   trainingState = TRAININGSTATE.TopFlick;
			  flickLabel.gameObject.SetActive(true);
			  flickLabel.text = "Good try, now get ready for another shoot";
			  currentMessagTime = 0;
			  updateFunction = UpdateMessage;
		  }else if(trainingState == TRAININGSTATE.TopFlick){
			   GetComponent<TrailRenderer>().time=0.01f;
			   GetComponent<TrailRenderer>().endWidth=0.01f;
			   GetComponent<TrailRenderer>().startWidth=0.01f;
			   trainingState = TRAININGSTATE.BottomFlick;
			  flickLabel.gameObject.SetActive(true);
			  flickLabel.text = "Good try, now get ready for another shoot";
			  currentMessagTime = 0;
			  updateFunction = UpdateMessage;
		  }else if(trainingState == TRAININGSTATE.BottomFlick){
			   GetComponent<TrailRenderer>().time=0.01f;
			   GetComponent<TrailRenderer>().endWidth=0.01f;
			   GetComponent<TrailRenderer>().startWidth=0.01f;
			   trainingState = TRAININGSTATE.FreeFlick;
			  flickLabel.gameObject.SetActive(true);
			  flickLabel.text = "you are ready for the game";
			  ResetSameBall();
			  
		  }else{
		      GetComponent<TrailRenderer>().time=0.01f;
			   GetComponent<TrailRenderer>().endWidth=0.01f;
			   GetComponent<TrailRenderer>().startWidth=0.01f;
		      currentWaitingTime = 0;
		      updateFunction = UpdateWaitingShoot;
		  }
		}
	}

	void OnCollisionEnter(Collision collision) {
	  if(collision.gameObject.layer==11){
		   rigidbody.velocity *= 0.25f;
	  }
	}
}

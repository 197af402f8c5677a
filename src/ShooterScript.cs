/*
 * Aims and fires a cannon from touch input and draws its predicted arc. Awake builds ten dot
 * sprites under a Dots child, each slightly smaller and more transparent than the last, kept in
 * the static trajectoryPoints list. Sideways drags rotate the cannon within ±70 degrees and
 * vertical drags slide TargetPosChild between 1.5 and 8 units; LateUpdate turns the offset from
 * StartPosition to that child into a force, which UpdateTrajectory converts into the velocity,
 * power slider position, visible dot count and dot positions. Releasing the touch fires a ball
 * with the last computed velocity and spends one of GameManager.NumOfBalls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ShooterScript : MonoBehaviour
{
	public GameObject AimMovePrefab;
	public GameObject AimParent;
	public float speedH = 4f;
	public float speedV = 2f;
	// the trajectory pointer display prefab
	public GameObject TrajectoryPointPrefab;
	// the maxiumum num of display prefab
	public static int aimDotsNum;
	public static List<GameObject> trajectoryPoints;
	private GameObject SpawnedObjects;
	public Vector3 ThrowForce;
	public GameObject WheelGO;
	public GameObject StartPosition;

	// mouse position
	public Vector3 mouseposition;
	// force direction
	Vector2 Direction;
	float velocity;
	public GameObject BallPrefab;
	public GameObject CloneBall;
	public float Difference;
	public int DotsIndex;
	float ArcLength;
	bool trajectoryFlag;
	public float power;

	float scaleStep;
	float ColorFadeStep;

	// We'll store the created points in an object to clean them up later
	public GameObject dots;

	public GameObject TargetPosChild;
	Vector3 myRotation;
	Vector3 fingerup;
	Vector3 fingerDown;
	float CalcSecs;

	float divideFactorX;
	float divideFactorY;

	private void Awake()
	{
		aimDotsNum = 10;

		dots = new GameObject("Dots");
		dots.transform.SetParent(transform);
		dots.transform.localPosition = new Vector3(0, 1.5f, 0);
		print("DOTSSS position -------- " + dots.transform.localPosition);
		AimParent = new GameObject("AimDotsParent");
		AimParent.transform.SetParent(transform);
		trajectoryPoints = new List<GameObject>();
		//starting scale and transparency variable
		scaleStep = 1f;
		ColorFadeStep = 1f;

		CalcSecs = 0;

		for (int i = 0; i < aimDotsNum; i++)
		{
			GameObject dotGameObject = Instantiate(TrajectoryPointPrefab);
			dotGameObject.transform.SetParent(dots.transform);
			dotGameObject.transform.localRotation = Quaternion.identity;

			dotGameObject.transform.localScale = dotGameObject.transform.localScale / scaleStep;
			scaleStep += 0.05f;
			dotGameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, ColorFadeStep);
			ColorFadeStep = ColorFadeStep - 0.06f;

			// Put the dot into the list
			trajectoryPoints.Insert(i, dotGameObject);
		}

		// Multiplies the aim offset in GetForceFrom; LateUpdate then doubles the result again.
		power = 2;
	}

	// Use this for initialization
	void Start()
	{
		mouseposition = Vector3.zero;
		velocity = 0.0f;
		trajectoryFlag = true;
		InitializeDotsAtStart();

		// The first child is the aim target; its local y, moved by vertical drags, sets the launch
		// strength.
		TargetPosChild = transform.GetChild(0).gameObject;
		myRotation = gameObject.transform.rotation.eulerAngles;

		// The power slider is found by a fixed path under the parent's CannonStand;
		// UpdateTrajectory moves it every frame, and x -2 is the position for the minimum
		// velocity.
		Slider = transform.parent.Find("CannonStand").transform.Find("barbg").transform.Find("barmask").transform.Find("Slider").gameObject;
		Slider.transform.localPosition = new Vector3(-2f, 0, 0);
		print(Slider.name);

	}

	/// <summary>
	/// Spawns an aim marker at the muzzle, hidden while the trajectory is off, and sends it toward
	/// the first dot; StartMoveFlag is static and so shared by every marker.
	/// </summary>
	public void AimMovingFunc()
	{
		GameObject AimMove = Instantiate(AimMovePrefab, StartPosition.transform.position, Quaternion.identity);
		AimMove.transform.SetParent(AimParent.transform);
		if (!trajectoryFlag)
		{
			AimMove.transform.GetComponent<SpriteRenderer>().enabled = false;
		}
		else
		{
			AimMove.transform.GetComponent<SpriteRenderer>().enabled = true;
		}
		AimMoveScript script = AimMove.transform.GetComponent<AimMoveScript>();
		script.StartPos = StartPosition;
		script.TargetToFollow = trajectoryPoints[0];
		script.index = 0;
		AimMoveScript.StartMoveFlag = true;
	}

	// LateUpdate is called every frame, if the Behaviour is enabled.
	// It is called after all Update functions have been called.
	void LateUpdate()
	{
		// With power 2 and the target 3 units from StartPosition, the force passed on is 3 × 2 × 2
		// = 12 long, inside the 2 to 14 clamp.
		Vector3 force = GetForceFrom(StartPosition.transform.position, TargetPosChild.transform.position);
		if (trajectoryFlag)
		{
			UpdateTrajectory(StartPosition.transform.position, force * 2);

		}
	}

	float speed;
	float xValue;

	void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			// Handle native touch events
			if (Input.GetMouseButton(0))
			{
				//mouse DOWN
				if (touch.phase == TouchPhase.Began)
				{
					// Records where the drag starts in world space; rotation waits until the
					// finger has moved more than 0.4 units sideways from here.
					touchStart = Camera.main.ScreenToWorldPoint(touch.position);
					touchend = Camera.main.ScreenToWorldPoint(touch.position);

					freeMoveFlag = false;
					//tutorial
					if (PlayerPrefs.GetInt("tutorial", 0) == 0)
					{
						GameManager.instance.TutorialHand.gameObject.SetActive(false);
						PlayerPrefs.SetInt("tutorial", 1);
					}
					trajectoryFlag = true;
					int fingerID = touch.fingerId;

					// A press that begins over UI sets guiflag so the matching release does not
					// fire.
					if (EventSystem.current.IsPointerOverGameObject(fingerID))
					{
						Debug.Log("left-click over a GUI element!");
						guiflag = true;
						//we detected a touch, and we can infer the pointerID accordingly.
					}

				}
				//mouse move
				if (touch.phase == TouchPhase.Moved)
				{
					//CUBE HORIZONTAL MOVE========== 
					if (Input.GetAxis("Mouse X") > 0)
					{
						touchend = Camera.main.ScreenToWorldPoint(touch.position);
						distancemoved = Mathf.Abs(touchStart.x - touchend.x);
						print("distancemoved in X -------- " + distancemoved);

						// The first turn needs more than 0.4 units of sideways travel; after that
						// freeMoveFlag lets every further move rotate until release. A Mouse X of
						// 1 with speedH 4 lowers z by 0.8 degrees, so rightward drags lower z.
						if (distancemoved > 0.4 && !freeMoveFlag)
						{
							myRotation.z = Mathf.Clamp(myRotation.z - speedH * (Input.GetAxis("Mouse X") / 5f), -70f, 70f);
							transform.rotation = Quaternion.Euler(myRotation);
							freeMoveFlag = true;
						}
						else if (freeMoveFlag)
						{
							myRotation.z = Mathf.Clamp(myRotation.z - speedH * (Input.GetAxis("Mouse X") / 5f), -70f, 70f);
							transform.rotation = Quaternion.Euler(myRotation);
						}
					}
					else if (Input.GetAxis("Mouse X") < 0)
					{
						touchend = Camera.main.ScreenToWorldPoint(touch.position);
						distancemoved = Mathf.Abs(touchStart.x - touchend.x);
						{
							print("distancemoved in X -------- " + distancemoved);
							if (distancemoved > 0.4 && !freeMoveFlag)
							{
								myRotation.z = Mathf.Clamp(myRotation.z - speedH * (Input.GetAxis("Mouse X") / 5f), -70f, 70f);
								transform.rotation = Quaternion.Euler(myRotation);
								freeMoveFlag = true;
							}
							else if (freeMoveFlag)
							{
								myRotation.z = Mathf.Clamp(myRotation.z - speedH * (Input.GetAxis("Mouse X") / 5f), -70f, 70f);
								transform.rotation = Quaternion.Euler(myRotation);
							}

						}

					}


					//CUBE VERTICAL MOVE=========
					{
						// Vertical drag moves the target along local y, clamped to 1.5 to 8, which
						// sets the length of the aim offset and so the launch force.
						TargetPosChild.transform.localPosition = new Vector3(0, Mathf.Clamp(TargetPosChild.transform.localPosition.y + Input.GetAxis("Mouse Y") / 5f * speedV * Time.deltaTime * 5f, 1.5f, 8f), 0);
					}
				}

			}

			// On release a ball fires only if the level is not won, the press did not begin on UI
			// and balls remain; the last ball hands over to GameManager's revive flow. The break
			// stops other touches from firing in the same frame.
			if (Input.GetMouseButtonUp(0))
			{
				freeMoveFlag = false;

				if (!GameManager.WinFlag)
				{
					if (!guiflag)
					{
						print("SHOOT BALL");
						Debug.Log("just a left-click!");
						if (GameManager.NumOfBalls > 0)
						{
							ShootBall();
							GameManager.NumOfBalls--;
							if (GameManager.NumOfBalls == 0)
							{
								GameManager.instance.SwitchMainCanvasOff();
								GameManager.instance.InvokeReviveTime();
							}
						}

					}
				}
				guiflag = false;
				break;
			}
		}
	}

	public void ShootBall()
	{
		// Fires along the cannon's up axis with force velocity × 60, where velocity is the clamped
		// value from the last UpdateTrajectory; velocity 10 gives a force of 600.
		CloneBall = Instantiate(BallPrefab, StartPosition.transform.position, Quaternion.identity);
		CloneBall.transform.SetParent(GameManager.instance.BallsParent.transform);
		CloneBall.transform.rotation = StartPosition.transform.rotation;
		speed = 60;

		CloneBall.GetComponent<Rigidbody2D>().AddForce(transform.up * velocity * speed);
		SoundScript.instance.CannonShotPlaySound();

	}

	//Function to set lauch power.......
	private Vector2 GetForceFrom(Vector3 fromPos, Vector3 toPos)
	{
		// Only x and y are used, and the offset is scaled by power.
		return (new Vector2(toPos.x, toPos.y) - new Vector2(fromPos.x, fromPos.y)) * power;
	}

	// Set the trajectory points to the starting point
	public void InitializeDotsAtStart()
	{
		for (int i = 0; i < aimDotsNum; i++)
		{
			trajectoryPoints[i].transform.position = Vector3.zero;
		}

	}

	void UpdateTrajectory(Vector3 startPos, Vector3 forceVector)
	{
		// Velocity is the force length clamped to 2 to 14, and the slider maps it linearly onto x
		// from -2 to 0; velocity 8 gives -2 + 6 × 2 / 12 = -1.
		velocity = Mathf.Sqrt((forceVector.x * forceVector.x) + (forceVector.y * forceVector.y));
		velocity = (Mathf.Clamp(velocity, 2f, 14));
		xValue = -2f + ((velocity - 2f) * 2f / 12f);
		Slider.transform.localPosition = new Vector3(xValue, 0, 0);
		RangeDots(velocity);

		if (trajectoryFlag)
		{

			// Dots are sampled every 0.05 s starting at 0.05 s with projectile motion under the
			// Physics2D gravity magnitude; velocity 10 straight up with gravity 9.81 puts the
			// first dot about 0.49 units above the start.
			float angle = Mathf.Rad2Deg * (Mathf.Atan2(forceVector.y, forceVector.x));
			float time = 0;
			time += 0.05f;

			for (int i = 0; i < aimDotsNum; i++)
			{
				float dx = (velocity * time) * Mathf.Cos(angle * Mathf.Deg2Rad);
				float dy = (velocity * time) * Mathf.Sin(angle * Mathf.Deg2Rad) - (Physics2D.gravity.magnitude * time * time / 2.0f);

				Vector3 position = new Vector3(startPos.x + dx, startPos.y + dy, 0);
				trajectoryPoints[i].transform.position = position;
				// Later dots draw above earlier ones.
				trajectoryPoints[i].GetComponent<Renderer>().sortingOrder = i;

				// Turns each dot roughly along the curve by subtracting gravity times elapsed time
				// from the force's vertical part.
				trajectoryPoints[i].transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(forceVector.y - Physics.gravity.magnitude * time, forceVector.x) * Mathf.Rad2Deg);
				time += 0.05f;
			}
		}

	}
	private void ClearDots()
	{
		for (int i = 0; i < aimDotsNum; i++)
		{
			trajectoryPoints[i].GetComponent<Renderer>().enabled = false;
		}
	}

	//Function to modify dots visible on screen according to launch velocity..
	public void RangeDots(float velocity)
	{
		// Velocity 2 shows 2 dots and 14 shows 10 (ceil of 9.33), which never exceeds aimDotsNum;
		// the second loop hides the rest.
		DotsIndex = Mathf.CeilToInt(velocity / 1.5f);
		for (int i = 0; i < DotsIndex; i++)
		{
			trajectoryPoints[i].GetComponent<Renderer>().enabled = true;
		}
		for (int i = DotsIndex; i < aimDotsNum; i++)
		{
			trajectoryPoints[i].GetComponent<Renderer>().enabled = false;
		}

	}
	float distancemoved;
	Vector3 touchStart;
	Vector3 touchend;
	GameObject Slider;
	bool guiflag;
	bool freeMoveFlag;

	//COLLISION==================
	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag("BallObject"))
		{
			// A ball whose BallShootFlag is still false swaps the cannon sprite for the
			// PressedState child; leaving the trigger marks the ball as shot and restores the
			// sprite.
			if (!other.transform.GetComponent<BallScript>().BallShootFlag)
			{
				GetComponent<SpriteRenderer>().enabled = false;
				transform.Find("PressedState").gameObject.SetActive(true);
			}
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.CompareTag("BallObject"))
		{
			other.transform.GetComponent<BallScript>().BallShootFlag = true;
			GetComponent<SpriteRenderer>().enabled = true;
			transform.Find("PressedState").gameObject.SetActive(false);
		}
	}
}

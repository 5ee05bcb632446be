/*
 * Drives level gimmicks from the player object, which also carries MainCharacterController,
 * MainPlayer3D and a Rigidbody. Each frame it spins "AirFly", swings the rotPoint objects back and
 * forth and turns the rolCos objects. Trigger callbacks react to named zones: the GravityCut zones
 * change gravity and push the body in order (Pre, Enter, then Middle and End), AirFly lifts it,
 * and FallenTrigger releases fallenBalls. Touching "FlyCast" gathers twelve pieces into flyCastle;
 * while the player stands on the floor piece they rise, faster each time a wall drops.
 */
using UnityEngine;

public class FallKinematicScripts : MonoBehaviour
{
	/// <summary>
	/// Set when GravityCutEnter is touched after GravityCutPre; gates the Middle and End pushes and
	/// is cleared on leaving GravityCutEnd.
	/// </summary>
	bool gcEnter;
	/// <summary>
	/// Set on entering GravityCutPre and cleared on leaving GravityCutEnter.
	/// </summary>
	bool gcPre;
	/// <summary>
	/// True while the player touches the floor piece; Update lifts flyCastle only then.
	/// </summary>
	bool colHit;

	public GameObject[] fallenBalls;
	public GameObject[] rotPoint;
	public GameObject[] rolCos;

	GameObject flyCast;

	public Vector3 fPos;
	/// <summary>
	/// Slots 0 to 5 hold the supports, 6 the floor and 7 to 11 the walls, as filled in
	/// OnTriggerEnter.
	/// </summary>
	GameObject[] flyCastle = new GameObject[12];

	/// <summary>
	/// Swing direction for each rotPoint, +1 or -1.
	/// </summary>
	float[] rotDir;
	float rotVel = 60f;
	float transVel = 1f;
	/// <summary>
	/// Marks a wall (flyCastle 7 onward, index minus 7) as already counted, so each wall raises
	/// transVel once.
	/// </summary>
	float[] wallDropped = new float[6];
   public void Start()
	{
		gcEnter = gcPre = colHit = false;

		for (int i = 0; i < 7; i++)
		{
			flyCastle[i] = null;
		}

		for (int i = 0; i < wallDropped.Length; i++)
		{
			wallDropped[i] = 0f;
		}

		rotDir = new float[rotPoint.Length];
		for (int i = 0; i < rotPoint.Length; i++)
		{
			rotDir[i] = 1f;
		}
		
		// The balls stay kinematic, held in place, until FallenTrigger is touched.
		if (fallenBalls.Length > 0 && fallenBalls[0] != null)
		{
			for (int i = 0; i <= fallenBalls.Length - 1; i++)
			{
				fallenBalls[i].GetComponent<Rigidbody>().isKinematic = true;
			}
		}
	}

	public void Update()
	{
		if (GameObject.Find("AirFly") != null)
		{
			GameObject.Find("AirFly").transform.Rotate(0f, 120f * Time.deltaTime, 0f);
		}
		
		if (colHit)
		{
			for (int i = 0; i < flyCastle.Length; i++)
			{
				flyCastle[i].transform.Translate(0f, transVel * Time.deltaTime, 0f);
			}
		}

		SwingAndRoll();

	}

	void SwingAndRoll()
	{
		for (int i = 0; i < rotPoint.Length; i++)
		{
			if (rotPoint[i] != null)
			{
				// Near either end of the swing the direction is set: between 45 and 50 degrees it
				// becomes -1, between 315 and 320 (that is, -45 to -40) it becomes +1.
				if (rotPoint[i].transform.eulerAngles.z > 315f && rotPoint[i].transform.eulerAngles.z < 320f || (rotPoint[i].transform.eulerAngles.z < -45f && rotPoint[i].transform.eulerAngles.z > -50f || rotPoint[i].transform.eulerAngles.z > 45f && rotPoint[i].transform.eulerAngles.z < 50f))
				{
					rotDir[i] = rotPoint[i].transform.eulerAngles.z > 45f && rotPoint[i].transform.eulerAngles.z < 50f ? -1f : 1f;
				}
				
				// Rotation is applied only while z lies in 317 to 360 or 0 to 47; at rotVel 60 the
				// arm turns 60 degrees per second between the flips above.
				if (rotPoint[i].transform.eulerAngles.z <= 0f && rotPoint[i].transform.eulerAngles.z > -45f || (rotPoint[i].transform.eulerAngles.z >= 317f && rotPoint[i].transform.eulerAngles.z <= 360f || (rotPoint[i].transform.eulerAngles.z >= 0f && rotPoint[i].transform.eulerAngles.z <= 47f)))
				{
					rotPoint[i].transform.Rotate(0f, 0f, rotDir[i] * rotVel * Time.deltaTime);
				}
			}
		}

		for (int i = 0; i < rolCos.Length; i++)
		{
			if (rolCos[i] != null)
			{
				// Each rolCos object turns 10 degrees per second about Z.
				rolCos[i].transform.Rotate(0, 0, 10f * Time.deltaTime);
			}	
		}
		
	}

	void OnTriggerEnter(Collider other)
	{
		if (other == null)
		{
			return;
		}

		// Enter counts only after Pre was touched; it removes vertical gravity for the gravity
		// cut.
		if (other.transform.gameObject.name == "GravityCutEnter" && gcPre)
		{
			gameObject.GetComponent<MainCharacterController>().Parameters.gravityVector.y = 0f;
			gcEnter = true;
		}

		if (other.transform.gameObject.name == "GravityCutPre")
		{
			gcPre = true;
		}

		if (other.transform.gameObject.name == "GravityCutEnd" && gcEnter)
		{
			// Halves and negates the grounded speed, e.g. 20 becomes -10; leaving GravityCutEnd
			// restores it from SpeedAccelerationOnGround.
			gameObject.GetComponent<MainPlayer3D>().defaultGroundedSpeed = -gameObject.GetComponent<MainPlayer3D>().defaultGroundedSpeed / 2f;
		}
		
		if (other.transform.gameObject.name == "SideObject")
		{
			// Sets a strong downward gravity of -50.
			gameObject.GetComponent<MainCharacterController>().Parameters.gravityVector.y = -50f;
		}
		
		if (other.transform.gameObject.name == "FallenTrigger")
		{
			if (fallenBalls.Length == 0 || fallenBalls[0] == null)
			{
				return;
			}
			for (int i = 0; i <= fallenBalls.Length - 1; i++)
			{
				fallenBalls[i].GetComponent<Rigidbody>().isKinematic = false;
			}
		}

		if (other.transform.gameObject.name == "FlyCast")
		{
			// Pieces are found by child name under the trigger's parent; the order sets the slots
			// that the collision callbacks rely on.
			flyCast = other.transform.parent.gameObject;
			flyCastle[0] = flyCast.transform.Find("Sup").gameObject;
			flyCastle[1] = flyCast.transform.Find("Sup2").gameObject;
			flyCastle[2] = flyCast.transform.Find("Sup3").gameObject;
			flyCastle[3] = flyCast.transform.Find("Sup4").gameObject;
			flyCastle[4] = flyCast.transform.Find("Sup5").gameObject;
			flyCastle[5] = flyCast.transform.Find("Sup6").gameObject;
			flyCastle[6] = flyCast.transform.Find("Floor").gameObject;
			flyCastle[7] = flyCast.transform.Find("Wall").gameObject;
			flyCastle[8] = flyCast.transform.Find("Wall2").gameObject;
			flyCastle[9] = flyCast.transform.Find("Wall3").gameObject;
			flyCastle[10] = flyCast.transform.Find("Wall4").gameObject;
			flyCastle[11] = flyCast.transform.Find("Wall5").gameObject;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other.transform.gameObject.name == "AirFly")
		{
			// Applied every physics step while inside, scaled by jumpSpeed and Time.deltaTime.
			gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * gameObject.GetComponent<MainCharacterController>().jumpSpeed * Time.deltaTime * 8f);
		}
		
		if (other.transform.gameObject.name == "GravityCutMiddle" & gcEnter)
		{
			gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * gameObject.GetComponent<MainCharacterController>().jumpSpeed * Time.deltaTime * 5f);
			gameObject.GetComponent<Rigidbody>().AddForce(other.transform.gameObject.transform.forward * gameObject.GetComponent<MainPlayer3D>().defaultGroundedSpeed * Time.deltaTime);
		}
		
		if (other.transform.gameObject.name == "GravityCutEnd" & gcEnter)
		{
			gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * gameObject.GetComponent<MainCharacterController>().jumpSpeed * Time.deltaTime * 2f);
			gameObject.GetComponent<Rigidbody>().AddForce(other.transform.forward * gameObject.GetComponent<MainCharacterController>().jumpSpeed * Time.deltaTime * 1.5f);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.transform.gameObject.name == "GravityCutEnd")
		{
			// Leaving End closes the sequence: speed and gravity go back to their defaults and
			// gcEnter is cleared.
			gameObject.GetComponent<MainPlayer3D>().defaultGroundedSpeed = gameObject.GetComponent<MainPlayer3D>().SpeedAccelerationOnGround;
			gcEnter = false;

			gameObject.GetComponent<MainCharacterController>().Parameters.gravityVector.y = gameObject.GetComponent<MainCharacterController>().Parameters.defaultGravity;
		}
		
		if (other.transform.gameObject.name == "GravityCutMiddle")
		{
			gameObject.GetComponent<MainCharacterController>().Parameters.gravityVector.y = gameObject.GetComponent<MainCharacterController>().Parameters.defaultGravity;
		}


		if (other.transform.gameObject.name == "GravityCutEnter")
		{
			gcPre = false;
			
		}

		if (other.transform.gameObject.name == "AirFly")
		{
			// A single upward push on leaving AirFly, half the per-step lift used inside it (4
			// against 8).
			gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * gameObject.GetComponent<MainCharacterController>().jumpSpeed * Time.deltaTime * 4f);
		}

	}

	void OnCollisionStay(Collision other)
	{
	    if (other.transform.gameObject == flyCastle[6])
	    {
			colHit = true;

			for (int i = 7; i < flyCastle.Length; i++)
			{
				// Example: with the first support at y 10, an uncounted wall below y 7 raises
				// transVel from 1 to 1.5.
				if (flyCastle[i].transform.position.y < flyCastle[0].transform.position.y - 3f && wallDropped[i - 7] == 0f)
				{
					transVel += 0.5f;
					wallDropped[i-7] = 1f;
				}
			}
		}
	}

	void OnCollisionExit(Collision other)
	{
		if (other.transform.gameObject == flyCastle[6])
	    {
			// Supports and floor become kinematic and colHit clears, so the rising stops once the
			// player leaves the floor.
			for (int i = 0; i < 7; i++)
			{
				flyCastle[i].GetComponent<Rigidbody>().isKinematic = true;
			}
			colHit = false;
		}

	}

}

/*
 * Applies its own gravity to the player's Rigidbody as a force each frame and swaps physics
 * settings while the body is inside a trigger that has ControllerPhysicsVolume3D. Parameters
 * returns that volume's settings when set, otherwise DefaultParameters; leaving such a volume
 * clears the override. Collisions and volume entries re-enable jumping and moving on MainPlayer3D
 * and record the last object touched.
 */
using UnityEngine;

public class MainCharacterController : MonoBehaviour
{
	private MainPlayer3D _player;
	public GameObject child;
	public GameObject collidedObject;
	public ControllerParameter3D DefaultParameters;
	private ControllerParameter3D _overrideParameters;

	private bool HandleCollisions;
	private bool isDead;
	
	public float jumpSpeed = 250000f;

	private Vector3 PlatformVelocity;
	private Vector3 deltaPos;
	private Vector3 _velocity;
	
	public bool CollisionHandle
	{
		set;
		get;
	}
	
	public Vector3 Velocity
	{
		get
		{
			return _velocity;
		}
	}

	public ControllerParameter3D Parameters
	{
		get
		{
			return _overrideParameters ?? DefaultParameters;
		}
	}
	
	public void Start()
	{
		CollisionHandle = true;
		
		_player = GetComponent<MainPlayer3D>();
		_velocity = Vector3.zero;
		
	}
	

	public void Move(Vector3 deltaMovement)
	{
		gameObject.GetComponent<Rigidbody>().AddForce(deltaMovement);
	}

	void Update()
	{
		// _velocity gains gravity times 10 per second, and its y is held at or above
		// gravityVector.y; e.g. with y -50 it stops at -50. The vector is then applied as a force
		// every frame.
		_velocity += Parameters.gravityVector * 10f * Time.deltaTime;
		
		if (_velocity.y <= Parameters.gravityVector.y)
		{
			_velocity.y = Parameters.gravityVector.y;
		}
		Move(_velocity);
	}

	void OnCollisionEnter(Collision Other)
	{
		if (Other.gameObject == null)
		{
			return;
		}

		_player.canJump = true;
		_player.canMove = true;
		
		if (Other != null)
		{
			collidedObject = Other.transform.gameObject;
		}
		
		// Keeps the "StartPoint" child of the object landed on, if it has one.
		if (Other.transform.Find("StartPoint") != null)
		{
			child = Other.transform.Find("StartPoint").gameObject;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other != null)
		{
			collidedObject = other.transform.gameObject;
            if (other.gameObject.GetComponent<ControllerPhysicsVolume3D>() != null)
			{
				_player.canJump = true;
				_player.canMove = true;
				
				_overrideParameters = other.gameObject.GetComponent<ControllerPhysicsVolume3D>().Parameter;
			}
		}
		
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.GetComponent<ControllerPhysicsVolume3D>() != null)
		{
			_overrideParameters = null;
		}
	}
}

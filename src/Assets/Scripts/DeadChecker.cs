/*
 * Sends the object back to its spawn point, with sounds on the "Audio" object, once it drops to or
 * below the height of the object named "Deathline". Awake records the start position as the spawn
 * point. Each Update runs Kill and then Respawn, so a fall found in a frame is undone in that same
 * frame. Touching a "Checkpoint" moves the spawn point to it.
 */
using UnityEngine;

public class DeadChecker : MonoBehaviour
{
	public Vector3 bornPos;
	public GameObject audioo;
	public AudioClip death;
	public AudioClip check;
	public AudioClip respawn;
	public bool dead;
	public bool fEnter;
	public Vector3 lastPos = Vector3.zero;

	void Awake()
	{
		audioo = GameObject.Find("Audio");
		bornPos = gameObject.transform.position;
	}

	void Update()
	{
		Kill();
		Respawn();
	}

	void Kill()
	{
		if (transform.position.y <= GameObject.Find("Deathline").transform.position.y)
		{
			audioo.GetComponent<AudioSource>().clip = death;
			audioo.GetComponent<AudioSource>().Play();
			dead = true;
		}
	}

	void Respawn()
	{
		if (dead)
		{
			transform.position = bornPos;
			audioo.GetComponent<AudioSource>().clip = respawn;
			audioo.GetComponent<AudioSource>().Play();
			// Rigidbody motion is cleared so the fall speed is not carried to the spawn point.
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			dead = false;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.transform.gameObject.name == "Checkpoint")
		{
			// The check sound plays only for a checkpoint at a new position; re-entering the same
			// checkpoint keeps fEnter set.
			if(lastPos != other.gameObject.transform.position)
			{
				fEnter = false;
			}

			if(!fEnter)
			{
			  audioo.GetComponent<AudioSource>().clip = check;
			  audioo.GetComponent<AudioSource>().Play();
			  fEnter = true;
            }

			lastPos = other.gameObject.transform.position;

			if(lastPos != other.gameObject.transform.position)
			{
				fEnter = false;
			}

			bornPos = other.transform.gameObject.transform.position;
		}
	}
}

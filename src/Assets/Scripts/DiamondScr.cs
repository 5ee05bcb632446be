/*
 * Spins a pickup 75 degrees per second about Y; touching "Ball" adds one to its dAmount and
 * destroys the pickup.
 */
using UnityEngine;

public class DiamondScr : MonoBehaviour
{
    
	void Update () {
        gameObject.transform.Rotate(0, 75 * Time.deltaTime, 0);
	}

	void OnTriggerEnter(Collider other)
	{
        if(other.transform.gameObject.name == "Ball")
		{
            other.transform.gameObject.GetComponent<MainPlayer3D>().dAmount++;
            Destroy(gameObject);
		}
		
	}
}

/*
 * Spins a gold pickup 75 degrees per second about X; when "Ball" touches it, adds 10 to the ball's
 * gAmount and to the saved "TotalGold" preference, then destroys the pickup.
 */
using UnityEngine;

public class GoldScr : MonoBehaviour
{
	
	void Update () {
        gameObject.transform.Rotate(75 * Time.deltaTime, 0, 0);
	}

	void OnTriggerEnter(Collider other)
	{
        if(other.transform.gameObject.name == "Ball")
		{
            
            other.transform.gameObject.GetComponent<MainPlayer3D>().gAmount+=10;
            
            
            // A missing key reads as 0, so the total then starts at 10.
            if (PlayerPrefs.GetInt("TotalGold") > 0)
            {
                PlayerPrefs.SetInt("TotalGold", PlayerPrefs.GetInt("TotalGold") + 10);
            }
            else
            {
                PlayerPrefs.SetInt("TotalGold", 10);
            }
            
            
            Destroy(gameObject);
		}
		
	}
}

/*
 * Handles the in-level UI buttons: loading scenes (next, menu, replay), pausing through
 * Time.timeScale, music on and off, switching between joystick and arrow controls, and choosing
 * free camera rotation or fixed quarter turns. Each toggle method swaps which icon of its pair is
 * shown. Handlers don't play sounds themselves; they set aud, and the next Update plays the
 * matching clip on the "Audio" object and resets aud.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelUIIcon : MonoBehaviour
{
	public AudioClip buttonActive;
	public AudioClip buttonPassive;
	
	public string nextLevel;

	/// <summary>
	/// -1 means no sound pending, 1 plays buttonActive, 0 plays buttonPassive.
	/// </summary>
	public int aud = -1;

	public GameObject menuicon;
	public GameObject volumeOn;
	public GameObject volumeOff;
	public GameObject pause;
	public GameObject play;

	public GameObject camOn;
	public GameObject camOff;
	
	public GameObject joyOn;
	public GameObject joyOff;
	public GameObject joystick;
	
	public GameObject arUp;
	public GameObject arDown;
	public GameObject arLeft;
	public GameObject arRight;
	
	public GameObject rotleft;
	public GameObject rotright;
	GameObject camRotate;

	public bool freeRot = true;

	public void Awake()
	{
		camRotate = GameObject.Find("CamRotatePoint");
	}

	void Update()
	{
		if (aud == 1)
		{
			GameObject.Find("Audio").GetComponent<AudioSource>().clip = buttonActive;
			GameObject.Find("Audio").GetComponent<AudioSource>().Play();
			aud = -1;
		}
		if (aud == 0)
		{
			GameObject.Find("Audio").GetComponent<AudioSource>().clip = buttonPassive;
			GameObject.Find("Audio").GetComponent<AudioSource>().Play();
			aud = -1;
		}
	}

	public void NextButton()
	{
		// timeScale is global and outlives a scene load, so it is reset here in case PauseButton
		// set it to 0.
		Time.timeScale = 1f;
		SceneManager.LoadScene(nextLevel);
	}
	public void MenuIcon()
	{
		Time.timeScale = 1f;
		SceneManager.LoadScene("Menulevel");
		
	}
	public void cOff()
	{
		aud = 1;
		camOff.SetActive(false);
		camOn.SetActive(true);
		rotleft.SetActive(false);
		rotright.SetActive(false);
		freeRot = true;
	}
	public void cOn()
	{
		aud = 0;
		camOn.SetActive(false);
		camOff.SetActive(true);
		rotleft.SetActive(true);
		rotright.SetActive(true);
		freeRot = false;
		// Fixed mode resets the rotate point, so the quarter turns of rotLeft and rotRight start
		// from 0.
		camRotate.transform.eulerAngles = new Vector3(0f, 0f, 0f);
	}
	public void jOn()
	{
		aud = 1;
		joyOn.SetActive(false);
		joyOff.SetActive(true);
		joystick.SetActive(true);

		arDown.SetActive(false);
		arUp.SetActive(false);
		arLeft.SetActive(false);
		arRight.SetActive(false);
	}

	public void jOff()
	{
		aud = 0;
		joyOff.SetActive(false);
		joyOn.SetActive(true);
		joystick.SetActive(false);

		arDown.SetActive(true);
		arUp.SetActive(true);
		arLeft.SetActive(true);
		arRight.SetActive(true);
	}

    public void VolumeOn()
	{
        GameObject.Find("Song").GetComponent<AudioSource>().Play();
		volumeOn.SetActive(true);
		volumeOff.SetActive(false);
	}

	public void VolumeOff()
	{
		GameObject.Find("Song").GetComponent<AudioSource>().Pause();
		volumeOn.SetActive(false);
		volumeOff.SetActive(true);

	}

	public void replayButton()
	{
		Time.timeScale = 1f;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void PauseButton()
	{
		// Update still runs at scale 0, so sounds queued through aud still play while paused.
		Time.timeScale = 0f;
		play.SetActive(true);
		pause.SetActive(false);
	}

	public void PlayButton()
	{
		Time.timeScale = 1f;
		play.SetActive(false);
		pause.SetActive(true);
	}

	public void rotLeft()
	{
		// Each press turns the camera pivot a quarter turn about Y.
		camRotate.transform.eulerAngles += new Vector3(0f, -90f, 0f);
	}
	
	public void rotRight()
	{
		camRotate.transform.eulerAngles += new Vector3(0f, +90f, 0f);
	}
}

/*
 * Shows the end-of-level result once the finish is reached. On the first Update after finalArrived
 * is set, it plays the finish clip, computes a score from the ball's gold and diamonds, turns it
 * into 1 to 4 stars, reveals the result plate and buttons, saves progress and hides every object
 * in canvass. currentLevel is written from outside, by Finish each frame. StarCount has to run
 * before FinalPlateShower and WritePrefValues because both read currentStar.
 */
using UnityEngine;

public class StarChecker : MonoBehaviour
{
	/// <summary>
	/// Raised by Finish when the ball enters a finish trigger; it is cleared inside Update, so the
	/// result sequence runs once per raise.
	/// </summary>
	public bool finalArrived = false;
    public AudioClip finalized; 
    public GameObject audioo;
    public GameObject starPlate;
    public GameObject starScore;
    public GameObject starReplay, starMenu, starNext;
    /// <summary>
    /// Indexed by currentStar - 1, so it needs at least four entries, one for each of stars 1 to 4.
    /// </summary>
    public Texture[] plateTextures;
    public bool deathSound;

    /// <summary>
    /// Only values 1 to 13 save a star rating in WritePrefValues; other values still update the
    /// diamond and score totals.
    /// </summary>
    public int currentLevel;
    public int finalScore; 
    public int currentStar;
    public GameObject[] canvass;

    /// <summary>
    /// The result UI starts hidden; these Inspector references must be assigned, or SetActive
    /// throws here.
    /// </summary>
    public void Awake()
    {
        audioo = GameObject.Find("Audio");
        starPlate.SetActive(false); starScore.SetActive(false);
        starReplay.SetActive(false); starMenu.SetActive(false); starNext.SetActive(false);
    }

	void Update()
	{
        if(finalArrived)
        {
            if (finalArrived)
            {
                // The clip plays through the object named Audio, found in Awake, replacing
                // whatever that source held.
                audioo.GetComponent<AudioSource>().clip = finalized;
                audioo.GetComponent<AudioSource>().Play();
                // Clearing the flag here keeps the clip, score and saves from repeating on later
                // frames.
                finalArrived = false;
            }

            // Two points per gold plus 500 per diamond: 1000 gold and 5 diamonds give 2000 + 2500
            // = 4500.
            finalScore = GameObject.Find("Ball").GetComponent<MainPlayer3D>().gAmount * 2 +
                GameObject.Find("Ball").GetComponent<MainPlayer3D>().dAmount * 500;

            StarCount();
            FinalPlateShower();
            WritePrefValues();

            for (int i = 0; i < canvass.Length; i++)
            {
                canvass[i].SetActive(false);
            }
        }      
	}

    public void WritePrefValues()
    {
        // Each level keeps its best star count, so a lower result never overwrites a higher saved
        // one; a missing key reads as 0, so any star count beats it.
        if (currentLevel == 1)
        {
            if (currentStar > PlayerPrefs.GetInt("sLevel1"))
                PlayerPrefs.SetInt("sLevel1", currentStar);
        }
        if (currentLevel == 2)
        {
            if (currentStar > PlayerPrefs.GetInt("sLevel2"))
                PlayerPrefs.SetInt("sLevel2", currentStar);
        }
        if (currentLevel == 3)
        {
            if (currentStar > PlayerPrefs.GetInt("sLevel3"))
                PlayerPrefs.SetInt("sLevel3", currentStar);
        }
        if (currentLevel == 4)
        {
            if (currentStar > PlayerPrefs.GetInt("sLevel4"))
                PlayerPrefs.SetInt("sLevel4", currentStar);
        }
        if (currentLevel == 5)
        {
            if (currentStar > PlayerPrefs.GetInt("sLevel5"))
                PlayerPrefs.SetInt("sLevel5", currentStar);
        }
        if (currentLevel == 6)
        {
            if (currentStar > PlayerPrefs.GetInt("sLevel6"))
                PlayerPrefs.SetInt("sLevel6", currentStar);
        }
        if (currentLevel == 7)
        {
            if (currentStar > PlayerPrefs.GetInt("sLevel7"))
                PlayerPrefs.SetInt("sLevel7", currentStar);
        }
        if (currentLevel == 8)
        {
            if (currentStar > PlayerPrefs.GetInt("sLevel8"))
                PlayerPrefs.SetInt("sLevel8", currentStar);
        }
        if (currentLevel == 9)
        {
            if (currentStar > PlayerPrefs.GetInt("sLevel9"))
                PlayerPrefs.SetInt("sLevel9", currentStar);
        }
        if (currentLevel == 10)
        {
            if (currentStar > PlayerPrefs.GetInt("sLevel10"))
                PlayerPrefs.SetInt("sLevel10", currentStar);
        }
        if (currentLevel == 11)
        {
            if (currentStar > PlayerPrefs.GetInt("sLevel11"))
                PlayerPrefs.SetInt("sLevel11", currentStar);
        }
        if (currentLevel == 12)
        {
            if (currentStar > PlayerPrefs.GetInt("sLevel12"))
                PlayerPrefs.SetInt("sLevel12", currentStar);
        }
        if (currentLevel == 13)
        {
            if (currentStar > PlayerPrefs.GetInt("sLevel13"))
                PlayerPrefs.SetInt("sLevel13", currentStar);
        }
        // A missing key reads as 0, so both branches give the running sum; only a stored value of
        // zero or below is replaced instead of added to.
        if (PlayerPrefs.GetInt("TotalDiamond") > 0)
        {
            PlayerPrefs.SetInt("TotalDiamond", PlayerPrefs.GetInt("TotalDiamond") + GameObject.Find("Ball").GetComponent<MainPlayer3D>().dAmount);
        }
        else
        {
            PlayerPrefs.SetInt("TotalDiamond", GameObject.Find("Ball").GetComponent<MainPlayer3D>().dAmount);
        }

        // The score accumulates the same way: a saved 3000 plus a finalScore of 4500 stores 7500.
        if (PlayerPrefs.GetInt("TotalScore") > 0)
        {
            PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + finalScore);
        }
        else
        {
            PlayerPrefs.SetInt("TotalScore", finalScore);
        }
    }

    /// <summary>
    /// 6000 and up gives 4 stars, 4000 to 5999 gives 3, 2000 to 3999 gives 2 and below 2000 gives
    /// 1; every int lands in exactly one branch, so 4500 yields 3.
    /// </summary>
    void StarCount()
    {
        if (finalScore >= 6000)
        {
            currentStar = 4;
        }
        else if (finalScore >= 4000 && finalScore < 6000)
        {
            currentStar = 3;
        }
        else if (finalScore >= 2000 && finalScore < 4000)
        {
            currentStar = 2;
        }
        else if (finalScore < 2000)
        {
            currentStar = 1;
        }
    }

    void FinalPlateShower()
    {
        starPlate.SetActive(true);
        starScore.SetActive(true);
        starReplay.SetActive(true);
        starMenu.SetActive(true);
        starNext.SetActive(true);

        // Each branch picks plateTextures[currentStar - 1], so 3 stars shows the texture at index
        // 2.
        if(currentStar == 1)
        {
            starPlate.GetComponent<UnityEngine.UI.RawImage>().texture = plateTextures[currentStar - 1];
        }
        if (currentStar == 2)
        {
            starPlate.GetComponent<UnityEngine.UI.RawImage>().texture = plateTextures[currentStar - 1];
        }
        if (currentStar == 3)
        {
            starPlate.GetComponent<UnityEngine.UI.RawImage>().texture = plateTextures[currentStar - 1];
        }
        if (currentStar == 4)
        {
            starPlate.GetComponent<UnityEngine.UI.RawImage>().texture = plateTextures[currentStar - 1];
        }

        starScore.GetComponent<UnityEngine.UI.Text>().text = "Total Score: " + finalScore;
    }
}

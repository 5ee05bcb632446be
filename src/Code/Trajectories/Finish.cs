/*
 * Attached to each finish trigger, whose GameObject name (Finish1 to Finish13) identifies its
 * level. Every frame it derives a level number from that name, passes it to StarChecker and tells
 * the Canvas's LevelUIIcon which scene comes next. When the object named Ball enters the trigger,
 * it raises StarChecker's finalArrived, stops the ball's movement, increments a saved level
 * counter and writes data for the following level to PlayerPrefs. The two name arrays must stay
 * aligned: triggerNames[i] maps to level i + 1, and levString[i + 1] is the scene after it.
 */
using UnityEngine;

public class Finish : MonoBehaviour
{
    /// <summary>
    /// Level number derived from the object's name, from 1 to 13; it stays 0 if no name matches,
    /// and nextLevel then points at levString[0].
    /// </summary>
    int levelCheck;

    /// <summary>
    /// Public, so Inspector values replace these defaults; it needs at least 13 entries because
    /// NameChecker and OnTriggerEnter index up to 12.
    /// </summary>
    public string[] triggerNames = { "Finish1", "Finish2", "Finish3", "Finish4", "Finish5", "Finish6", "Finish7", 
        "Finish8", "Finish9", "Finish10", "Finish11", "Finish12", "Finish13" };

    /// <summary>
    /// levString[n] is the scene after level n, because level numbers start at 1 and indices start
    /// at 0.
    /// </summary>
    public string[] levString = { "Level01", "Level02", "Level03", "Level04", "Level05", "Level06", "Level07", 
        "Level08", "Level09", "Level10", "Level11", "Level12", "Level13" };

    /// <summary>
    /// The name lookup runs every frame, so currentLevel and nextLevel are already set when the
    /// ball arrives.
    /// </summary>
    void Update()
    {
        NameChecker();
        // For Finish1, levelCheck is 1 and selects levString[1], Level02; for Finish13, levelCheck
        // 13 equals the length, so nextLevel is left unchanged.
        if (levelCheck < levString.Length)
            GameObject.Find("Canvas").GetComponent<LevelUIIcon>().nextLevel = levString[levelCheck];
    }

    void NameChecker()
    {
        // Comparisons are exact and case-sensitive, and each one is checked separately, so with
        // duplicate entries a later match would win.
        if(this.gameObject.name == triggerNames[0])
        {
            levelCheck = 1;
        }
        if (this.gameObject.name == triggerNames[1])
        {
            levelCheck = 2;
        }
        if (this.gameObject.name == triggerNames[2])
        {
            levelCheck = 3;
        }
        if (this.gameObject.name == triggerNames[3])
        {
            levelCheck = 4;
        }
        if (this.gameObject.name == triggerNames[4])
        {
            levelCheck = 5;
        }
        if (this.gameObject.name == triggerNames[5])
        {
            levelCheck = 6;
        }
        if (this.gameObject.name == triggerNames[6])
        {
            levelCheck = 7;
        }
        if (this.gameObject.name == triggerNames[7])
        {
            levelCheck = 8;
        }
        if (this.gameObject.name == triggerNames[8])
        {
            levelCheck = 9;
        }
        if (this.gameObject.name == triggerNames[9])
        {
            levelCheck = 10;
        }
        if (this.gameObject.name == triggerNames[10])
        {
            levelCheck = 11;
        }
        if (this.gameObject.name == triggerNames[11])
        {
            levelCheck = 12;
        }
        if (this.gameObject.name == triggerNames[12])
        {
            levelCheck = 13;
        }

        // Pushes the level number to the object named StarChecker every frame; WritePrefValues
        // uses it to pick the star key.
        GameObject.Find("StarChecker").GetComponent<StarChecker>().currentLevel = levelCheck;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only a collider on an object named exactly Ball counts; anything else entering the
        // trigger is ignored.
        if (other.transform.gameObject.name == "Ball")
        {
            GameObject.Find("StarChecker").GetComponent<StarChecker>().finalArrived = true;
            // The counter rises by one on every qualifying entry, so re-entering the same trigger
            // adds again.
            PlayerPrefs.SetInt("GetCurrentLevel", PlayerPrefs.GetInt("GetCurrentLevel") + 1);
            // Stopping movement here blocks input forces while the result plate shows; a jump in
            // MainPlayer3D sets canMove back to true.
            GameObject.Find("Ball").GetComponent<MainPlayer3D>().canMove = false;

            
            // For finish n below 13, the next level's Level key is set to 7 and its sLevel key,
            // the same key StarChecker stores stars in, is raised to at least 1.
            if (this.gameObject.name == triggerNames[0])
            {
                levelCheck = 1;
                PlayerPrefs.SetInt("Level2", 7); 
                // A saved value above 1 is written back unchanged and anything else becomes 1, so
                // the result is max(saved, 1): 0 or missing becomes 1, and 3 stays 3.
                if (PlayerPrefs.GetInt("sLevel2") > 1)
                    PlayerPrefs.SetInt("sLevel2", PlayerPrefs.GetInt("sLevel2"));
                else
                    PlayerPrefs.SetInt("sLevel2", 1);
            }
            if (this.gameObject.name == triggerNames[1])
            {
                levelCheck = 2;
                PlayerPrefs.SetInt("Level3", 7);
                if (PlayerPrefs.GetInt("sLevel3") > 1)
                    PlayerPrefs.SetInt("sLevel3", PlayerPrefs.GetInt("sLevel3"));
                else
                    PlayerPrefs.SetInt("sLevel3", 1);
            }
            if (this.gameObject.name == triggerNames[2])
            {
                levelCheck = 3;
                PlayerPrefs.SetInt("Level4", 7);
                if (PlayerPrefs.GetInt("sLevel4") > 1)
                    PlayerPrefs.SetInt("sLevel4", PlayerPrefs.GetInt("sLevel4"));
                else
                    PlayerPrefs.SetInt("sLevel4", 1);
            }
            if (this.gameObject.name == triggerNames[3])
            {
                levelCheck = 4;
                PlayerPrefs.SetInt("Level5", 7);
                if (PlayerPrefs.GetInt("sLevel5") > 1)
                    PlayerPrefs.SetInt("sLevel5", PlayerPrefs.GetInt("sLevel5"));
                else
                    PlayerPrefs.SetInt("sLevel5", 1);
            }
            if (this.gameObject.name == triggerNames[4])
            {
                levelCheck = 5;
                PlayerPrefs.SetInt("Level6", 7);
                if (PlayerPrefs.GetInt("sLevel6") > 1)
                    PlayerPrefs.SetInt("sLevel6", PlayerPrefs.GetInt("sLevel6"));
                else
                    PlayerPrefs.SetInt("sLevel6", 1);
            }
            if (this.gameObject.name == triggerNames[5])
            {
                levelCheck = 6;
                PlayerPrefs.SetInt("Level7", 7);
                if (PlayerPrefs.GetInt("sLevel7") > 1)
                    PlayerPrefs.SetInt("sLevel7", PlayerPrefs.GetInt("sLevel7"));
                else
                    PlayerPrefs.SetInt("sLevel7", 1);
            }
            if (this.gameObject.name == triggerNames[6])
            {
                levelCheck = 7;
                PlayerPrefs.SetInt("Level8", 7);
                if (PlayerPrefs.GetInt("sLevel8") > 1)
                    PlayerPrefs.SetInt("sLevel8", PlayerPrefs.GetInt("sLevel8"));
                else
                    PlayerPrefs.SetInt("sLevel8", 1);
            }
            if (this.gameObject.name == triggerNames[7])
            {
                levelCheck = 8;
                PlayerPrefs.SetInt("Level9", 7);
                if (PlayerPrefs.GetInt("sLevel9") > 1)
                    PlayerPrefs.SetInt("sLevel9", PlayerPrefs.GetInt("sLevel9"));
                else
                    PlayerPrefs.SetInt("sLevel9", 1);
            }
            if (this.gameObject.name == triggerNames[8])
            {
                levelCheck = 9;
                PlayerPrefs.SetInt("Level10", 7);
                if (PlayerPrefs.GetInt("sLevel10") > 1)
                    PlayerPrefs.SetInt("sLevel10", PlayerPrefs.GetInt("sLevel10"));
                else
                    PlayerPrefs.SetInt("sLevel10", 1);
            }
            if (this.gameObject.name == triggerNames[9])
            {
                levelCheck = 10;
                PlayerPrefs.SetInt("Level11", 7);
                if (PlayerPrefs.GetInt("sLevel11") > 1)
                    PlayerPrefs.SetInt("sLevel11", PlayerPrefs.GetInt("sLevel11"));
                else
                    PlayerPrefs.SetInt("sLevel11", 1);
            }
            if (this.gameObject.name == triggerNames[10])
            {
                levelCheck = 11;
                PlayerPrefs.SetInt("Level12", 7);
                if (PlayerPrefs.GetInt("sLevel12") > 1)
                    PlayerPrefs.SetInt("sLevel12", PlayerPrefs.GetInt("sLevel12"));
                else
                    PlayerPrefs.SetInt("sLevel12", 1);
            }
            if (this.gameObject.name == triggerNames[11])
            {
                levelCheck = 12;
                PlayerPrefs.SetInt("Level13", 7);
                if (PlayerPrefs.GetInt("sLevel13") > 1)
                    PlayerPrefs.SetInt("sLevel13", PlayerPrefs.GetInt("sLevel13"));
                else
                    PlayerPrefs.SetInt("sLevel13", 1);
            }
            // The last finish only records its level number and writes no Level or sLevel key.
            if (this.gameObject.name == triggerNames[12])
            {
                levelCheck = 13;
            }
        }
    }
}

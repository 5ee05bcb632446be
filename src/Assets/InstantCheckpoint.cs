/*
 * Sells and spends instant checkpoints, whose count is stored under the PlayerPrefs key
 * amountInstantCheckpoint. Buying one costs 1000 TotalGold. Spending one moves the respawn point
 * of the object named Ball to where it is now and plays a sound. Start and OnClickCheckpoint show
 * the count text and button only while the stored count is above zero, and Update copies the count
 * into the text each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstantCheckpoint : MonoBehaviour
{
    public int asd = 1000;
    public int amounInstantCheckpoint;
    public Vector3 instantCheckPointPosition;
    public GameObject instantCheckText;
    public GameObject insButton;
    public GameObject audioo;
    public AudioClip chekcPoint;

    private void Awake()
    {
        audioo = GameObject.Find("Audio");
    }
    public void Start()
    {
        // A negative stored count fits neither branch and leaves both objects as the scene set
        // them.
        if(PlayerPrefs.GetInt("amountInstantCheckpoint") > 0)
        {
            instantCheckText.SetActive(true);
            insButton.SetActive(true);
        }else if (PlayerPrefs.GetInt("amountInstantCheckpoint") == 0)
        {
            if (instantCheckText != null)
            {
                instantCheckText.SetActive(false);
            }
            if (insButton != null)
            {
                insButton.SetActive(false);
            }
        }
    }

    public void Update()
    {
        if (instantCheckText != null)
        {
            instantCheckText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("amountInstantCheckpoint");
        }
    }

    public void BuyInstantChekpoint()
    {
        // Gold must exceed 1000, so exactly 1000 is not enough, and the stock caps at 5. With 4
        // stored, one more buy makes 5 and the next is refused.
        if(PlayerPrefs.GetInt("TotalGold") > 1000 && PlayerPrefs.GetInt("amountInstantCheckpoint") < 5)
        {
            PlayerPrefs.SetInt("TotalGold", PlayerPrefs.GetInt("TotalGold") - 1000);
            amounInstantCheckpoint++;
            PlayerPrefs.SetInt("amountInstantCheckpoint", PlayerPrefs.GetInt("amountInstantCheckpoint") + 1);
        }
    }

    public void OnClickCheckpoint()
    {
        // Reloaded from PlayerPrefs first, so the stored count, not the field, decides whether one
        // can be spent.
        amounInstantCheckpoint = PlayerPrefs.GetInt("amountInstantCheckpoint");
        if (amounInstantCheckpoint > 0)
        {
             instantCheckPointPosition = GameObject.Find("Ball").transform.position;
            amounInstantCheckpoint--;
            PlayerPrefs.SetInt("amountInstantCheckpoint", amounInstantCheckpoint);
            GameObject.Find("Ball").GetComponent<DeadChecker>().bornPos = instantCheckPointPosition;
            audioo.GetComponent<AudioSource>().clip = chekcPoint;
            audioo.GetComponent<AudioSource>().Play();
        }

        if (PlayerPrefs.GetInt("amountInstantCheckpoint") > 0)
        {
            instantCheckText.SetActive(true);
            insButton.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("amountInstantCheckpoint") == 0)
        {
            instantCheckText.SetActive(false);
            insButton.SetActive(false);
        }
    }
}

/*
 * Exchanges diamonds for gold at 1000 gold per diamond through an input field, with both totals
 * stored in PlayerPrefs. Update parses the field, shows the gold preview and caches TotalDiamond
 * each frame, and TradeBut uses those cached values.
 */
using UnityEngine;
using UnityEngine.UI;

public class TradeButton : MonoBehaviour
{
    public InputField diamondInput;
    public Text goldText;
    public GameObject trade;

    public int diamondinputval;
    public int totaldiamond;
    
    // Start is called before the first frame update
    public void Start()
    {
        diamondInput.text = "0";
    }

    // Update is called once per frame
    public void Update()
    {
        // Text that does not parse sets diamondinputval to 0, so the preview shows 0 and a trade
        // moves nothing.
        int.TryParse(diamondInput.text, out diamondinputval);
        goldText.text = "" + diamondinputval * 1000;

        totaldiamond = PlayerPrefs.GetInt("TotalDiamond");
    }

    public void TradeCall()
    {
        trade.SetActive(true);
    }

    public void TradeBut()
    {
        if(totaldiamond >= 0 && diamondinputval <= totaldiamond && diamondinputval >= 0)
        {
            PlayerPrefs.SetInt("TotalGold", PlayerPrefs.GetInt("TotalGold") + diamondinputval * 1000);
            PlayerPrefs.SetInt("TotalDiamond", PlayerPrefs.GetInt("TotalDiamond") - diamondinputval);
            diamondInput.text = "0";
        }
    }

    public void CloseBut()
    {
        trade.SetActive(false);
    }
}

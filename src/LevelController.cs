/*
 * Every frame, copies saved level values from PlayerPrefs into public fields and sets textures on
 * RawImages named after each level. For each of thirteen levels, a gate key decides whether the
 * image is updated. The "sLevelN" key then picks which texture from that level's array is shown.
 * When a gate is not positive, the "LevelN" key is saved as 0. The fields and texture arrays are
 * filled in the Inspector, and PlayerPrefs is the only state read.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
	/// <summary>
	/// Level1 starts at 1 but is overwritten from the "sLevel1" key on the first Update. The other
	/// fields stay 0 until their gate key is positive.
	/// </summary>
	public int Level1 = 1;
	public int Level2;
	public int Level3;
	public int Level4;
	public int Level5;
	public int Level6;
	public int Level7;
	public int Level8;
	public int Level9;
	public int Level10;
	public int Level11;
	public int Level12;
	public int Level13;

	/// <summary>
	/// Each array is indexed by the matching "sLevelN" value minus one, so a stored 1 shows element
	/// 0 and a stored 3 shows element 2. The array needs at least as many entries as the largest
	/// stored value.
	/// </summary>
	public Texture[] textLevel1;
	public Texture[] textLevel2;
	public Texture[] textLevel3;
	public Texture[] textLevel4;
	public Texture[] textLevel5;
	public Texture[] textLevel6;
	public Texture[] textLevel7;
	public Texture[] textLevel8;
	public Texture[] textLevel9;
	public Texture[] textLevel10;
	public Texture[] textLevel11;
	public Texture[] textLevel12;
	public Texture[] textLevel13;

	// Update is called once per frame
	void Update() {

		// Level1 is the only field read from an "s" key, and it is set on every frame regardless
		// of the check below. A missing key reads as 0.
		Level1 = PlayerPrefs.GetInt ("sLevel1");

		if (PlayerPrefs.GetInt ("sLevel1") >= 1) {
			// Writes the value back unchanged, so the stored number stays the same.
			PlayerPrefs.SetInt("sLevel1", PlayerPrefs.GetInt("sLevel1"));
			GameObject.Find ("Level1").GetComponent<RawImage> ().texture = textLevel1 [PlayerPrefs.GetInt ("sLevel1") - 1];

		}

		// Level 2 is gated on "sLevel2" while its field comes from "Level2", unlike levels 3 to
		// 13, which gate on "LevelN".
		if (PlayerPrefs.GetInt("sLevel2") > 0)
		{
			Level2 = PlayerPrefs.GetInt("Level2");
			PlayerPrefs.SetInt("sLevel2", PlayerPrefs.GetInt("sLevel2"));
			GameObject.Find("Level2").GetComponent<RawImage>().texture = textLevel2[PlayerPrefs.GetInt("sLevel2") - 1];
		}
		else
		{
			// When the gate is not positive, "Level2" is saved as 0 and the Level2 field keeps its
			// previous value.
			PlayerPrefs.SetInt("Level2", 0);
		}


		// From here on, each level gates on "LevelN" but takes its texture index from "sLevelN",
		// so this branch expects "sLevelN" to be at least 1. For example, "Level3" = 1 and
		// "sLevel3" = 2 show textLevel3[1].
		if (PlayerPrefs.GetInt("Level3") > 0)
		{
			Level3 = PlayerPrefs.GetInt("Level3");
			PlayerPrefs.SetInt("sLevel3", PlayerPrefs.GetInt("sLevel3"));
			GameObject.Find("Level3").GetComponent<RawImage>().texture = textLevel3[PlayerPrefs.GetInt("sLevel3") - 1];
		}
		else
		{
			PlayerPrefs.SetInt("Level3", 0);
		}


		if (PlayerPrefs.GetInt("Level4") > 0)
		{
			Level4 = PlayerPrefs.GetInt("Level4");
			PlayerPrefs.SetInt("sLevel4", PlayerPrefs.GetInt("sLevel4"));
			GameObject.Find("Level4").GetComponent<RawImage>().texture = textLevel4[PlayerPrefs.GetInt("sLevel4") - 1];
		}
		else
		{
			PlayerPrefs.SetInt("Level4", 0);
		}


		if (PlayerPrefs.GetInt("Level5") > 0)
		{
			Level5 = PlayerPrefs.GetInt("Level5");
			PlayerPrefs.SetInt("sLevel5", PlayerPrefs.GetInt("sLevel5"));
			GameObject.Find("Level5").GetComponent<RawImage>().texture = textLevel5[PlayerPrefs.GetInt("sLevel5") - 1];
		}
		else
		{
			PlayerPrefs.SetInt("Level5", 0);
		}

		if (PlayerPrefs.GetInt("Level6") > 0)
		{
			Level6 = PlayerPrefs.GetInt("Level6");
			PlayerPrefs.SetInt("sLevel6", PlayerPrefs.GetInt("sLevel6"));
			GameObject.Find("Level6").GetComponent<RawImage>().texture = textLevel6[PlayerPrefs.GetInt("sLevel6") - 1];
		}
		else
		{
			PlayerPrefs.SetInt("Level6", 0);
		}

		if (PlayerPrefs.GetInt("Level7") > 0)
		{
			Level7 = PlayerPrefs.GetInt("Level7");
			PlayerPrefs.SetInt("sLevel7", PlayerPrefs.GetInt("sLevel7"));
			GameObject.Find("Level7").GetComponent<RawImage>().texture = textLevel7[PlayerPrefs.GetInt("sLevel7") - 1];
		}
		else
		{
			PlayerPrefs.SetInt("Level7", 0);
		}


		if (PlayerPrefs.GetInt("Level8") > 0)
		{
			Level8 = PlayerPrefs.GetInt("Level8");
			PlayerPrefs.SetInt("sLevel8", PlayerPrefs.GetInt("sLevel8"));
			GameObject.Find("Level8").GetComponent<RawImage>().texture = textLevel8[PlayerPrefs.GetInt("sLevel8") - 1];
		}
		else
		{
			PlayerPrefs.SetInt("Level8", 0);
		}


		if (PlayerPrefs.GetInt("Level9") > 0)
		{
			Level9 = PlayerPrefs.GetInt("Level9");
			PlayerPrefs.SetInt("sLevel9", PlayerPrefs.GetInt("sLevel9"));
			// The object is looked up by the name "Level  9" exactly as written, so Find only
			// returns a scene object with that name.
			GameObject.Find("Level  9").GetComponent<RawImage>().texture = textLevel9[PlayerPrefs.GetInt("sLevel9") - 1];
		}
		else
		{
			PlayerPrefs.SetInt("Level9", 0);
		}

		if (PlayerPrefs.GetInt("Level10") > 0)
		{
			Level10 = PlayerPrefs.GetInt("Level10");
			PlayerPrefs.SetInt("sLevel10", PlayerPrefs.GetInt("sLevel10"));
			GameObject.Find("Level10").GetComponent<RawImage>().texture = textLevel10[PlayerPrefs.GetInt("sLevel10") - 1];
		}
		else
		{
			PlayerPrefs.SetInt("Level10", 0);
		}


		if (PlayerPrefs.GetInt("Level11") > 0)
		{
			Level11 = PlayerPrefs.GetInt("Level11");
			PlayerPrefs.SetInt("sLevel11", PlayerPrefs.GetInt("sLevel11"));
			GameObject.Find("Level11").GetComponent<RawImage>().texture = textLevel11[PlayerPrefs.GetInt("sLevel11") - 1];
		}
		else
		{
			PlayerPrefs.SetInt("Level11", 0);
		}

		if (PlayerPrefs.GetInt("Level12") > 0)
		{
			Level12 = PlayerPrefs.GetInt("Level12");
			PlayerPrefs.SetInt("sLevel12", PlayerPrefs.GetInt("sLevel12"));
			GameObject.Find("Level12").GetComponent<RawImage>().texture = textLevel12[PlayerPrefs.GetInt("sLevel12") - 1];
		}
		else
		{
			PlayerPrefs.SetInt("Level12", 0);
		}


		if (PlayerPrefs.GetInt("Level13") > 0)
		{
			Level13 = PlayerPrefs.GetInt("Level13");
			PlayerPrefs.SetInt("sLevel13", PlayerPrefs.GetInt("sLevel13"));
			GameObject.Find("Level13").GetComponent<RawImage>().texture = textLevel13[PlayerPrefs.GetInt("sLevel13") - 1];
		}
		else
		{
			// Same fallback as the other levels: a non-positive "Level13" is saved as 0, and the
			// Level13 field is left unchanged.
			PlayerPrefs.SetInt("Level13", 0);
		}



	}
}

/*
 * Moves this object once at start to three Slider widths in from the right edge and three Slider
 * heights up, the same formula ButtonController uses for its home position.
 */
using UnityEngine;

public class imgButton : MonoBehaviour
{
    Vector3 buttonPos;
    // Start is called before the first frame update
    private void Start()
    {
        buttonPos = new Vector3(Screen.width - GameObject.Find("Slider").GetComponent<RectTransform>().sizeDelta.x * 3, GameObject.Find("Slider").GetComponent<RectTransform>().sizeDelta.y * 3, GameObject.Find("Slider").GetComponent<RectTransform>().transform.position.z);
        gameObject.GetComponent<RectTransform>().transform.position = buttonPos;
    }
}

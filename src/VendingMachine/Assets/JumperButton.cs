/*
 * Requests a jump from the MainPlayer3D on the object named Ball when touch 0 or touch 1 begins
 * inside this UI object's rectangle. Update checks this every frame, and the code here only ever
 * sets jumpAction to true.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumperButton : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        JumpOnTouch();
    }

    private void JumpOnTouch()
    {
        // Each touch needs its index to exist, a position inside the rectangle centred on the
        // RectTransform position with sizeDelta as its full size, and phase Began. Holding a
        // finger on the button therefore asks for only one jump.
        if((Input.touchCount > 0 && Input.GetTouch(0).position.y <= gameObject.GetComponent<RectTransform>().position.y + gameObject.GetComponent<RectTransform>().sizeDelta.y / 2 && Input.GetTouch(0).position.y >= gameObject.GetComponent<RectTransform>().position.y - gameObject.GetComponent<RectTransform>().sizeDelta.y / 2 && Input.GetTouch(0).position.x <= gameObject.GetComponent<RectTransform>().position.x + gameObject.GetComponent<RectTransform>().sizeDelta.x / 2 && Input.GetTouch(0).position.x >= gameObject.GetComponent<RectTransform>().position.x - gameObject.GetComponent<RectTransform>().sizeDelta.x / 2 && Input.GetTouch(0).phase == TouchPhase.Began)
            || (Input.touchCount > 1 && Input.GetTouch(1).position.y <= gameObject.GetComponent<RectTransform>().position.y + gameObject.GetComponent<RectTransform>().sizeDelta.y / 2 && Input.GetTouch(1).position.y >= gameObject.GetComponent<RectTransform>().position.y - gameObject.GetComponent<RectTransform>().sizeDelta.y / 2 && Input.GetTouch(1).position.x <= gameObject.GetComponent<RectTransform>().position.x + gameObject.GetComponent<RectTransform>().sizeDelta.x / 2 && Input.GetTouch(1).position.x >= gameObject.GetComponent<RectTransform>().position.x - gameObject.GetComponent<RectTransform>().sizeDelta.x / 2 && Input.GetTouch(1).phase == TouchPhase.Began))
        {
            GameObject.Find("Ball").GetComponent<MainPlayer3D>().jumpAction = true;
        }
    }
}

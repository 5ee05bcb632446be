/*
 * Lets the mouse drag the object named "Control Button" while the left button is held near its
 * starting position, and snaps it back otherwise. Start records that starting position once.
 * Update reads the raw mouse movement each frame and then calls ChangePos.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour
{
    public GameObject controlButton;
    public Vector2 mouseDelta;
    public Vector2 posBut;
    // Start is called before the first frame update
    void Start()
    {
        controlButton = GameObject.Find("Control Button");
        posBut = controlButton.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        mouseDelta = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));

        ChangePos();
    }

    public void ChangePos()
    {
        if (Input.GetMouseButton(0))// 마우스 클릭했다면?
        {
            // The ±50 pixel box is centred on the saved start position posBut, not on the button's
            // current spot. For example, a start of (400, 300) accepts the mouse in x 350..450, y
            // 250..350.
            if (Input.mousePosition.x <= posBut.x + 50)   // 마우스 위치가 사진의 크기만큼 위치하고 있다면
            {
                if (Input.mousePosition.x >= posBut.x - 50)
                {
                    if (Input.mousePosition.y >= posBut.y - 50)
                    {
                        if (Input.mousePosition.y <= posBut.y + 50)
                        {
                            Debug.Log("Correct Point");
                            Debug.Log(mouseDelta + " / " + Input.mousePosition + " / " + Screen.width + "," + Screen.height);
                            if (mouseDelta.x != 0 || mouseDelta.y != 0)
                            {
                                controlButton.transform.Translate(mouseDelta.x * 3, mouseDelta.y * 3, 0); // 사진의 위치를 마우스의 위치에 맞춰 실행.
                            }
                            // Returning here skips the snap back to posBut below, so the dragged
                            // position holds for this frame.
                            return;
                        }
                    }
                }
            }
        }
        controlButton.transform.position = posBut;
    }
}

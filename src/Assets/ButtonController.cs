/*
 * Drives an on-screen joystick knob that rests at a home position near the lower-right corner and
 * follows touch 0, kept within twice its height of home. Awake fixes home and places both the knob
 * and the object named "Jump". Update measures touch 0 from home, then SlideButton1 decides
 * whether the knob follows the touch, swings round at its current radius, or goes home.
 * SlideButton2 does the same for touch 1 and is started by the button's pressed tint.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonController : MonoBehaviour
{
    public Vector3 buttonPos;
    public bool moveButton;
    public bool fClick1;
    public bool fClick2;
    public float finalDist;
    public float changeX;
    public float changeY;
    public float sY, sX;
    public float distX;
    public float distY;
    public float dist;
    public float angle;
    public GameObject jumpButton;

    private void Awake()
    {
        // Home is three knob widths in from the right edge and three knob heights up. For example,
        // a 1920-wide screen and a 60×60 knob give (1740, 180).
        buttonPos = new Vector3(Screen.width - GetComponent<RectTransform>().sizeDelta.x * 3, GetComponent<RectTransform>().sizeDelta.y * 3, gameObject.GetComponent<RectTransform>().transform.position.z);

        jumpButton = GameObject.Find("Jump");
        jumpButton.GetComponent<RectTransform>().transform.position = new Vector3(jumpButton.GetComponent<RectTransform>().sizeDelta.x, jumpButton.GetComponent<RectTransform>().sizeDelta.y, 0f);
        gameObject.GetComponent<RectTransform>().transform.position = buttonPos;

    }

    // Update is called once per frame
    void Update()
    {
        // With no touches, distX and distY keep last frame's values, so dist and angle (in
        // radians) still describe the last touch.
        if(Input.touchCount > 0)
        {
            distX = Input.GetTouch(0).position.x - buttonPos.x;
            distY = Input.GetTouch(0).position.y - buttonPos.y;
        }
        dist = Mathf.Sqrt(distX * distX + distY * distY);
        angle = Mathf.Atan2(distY, distX);

        SlideButton1();
    }

    public void SlideButton1()
    {
        if (Input.touchCount > 0)
        {
            // Sets fClick1 whenever touch 0 lies inside the knob's current rectangle, in any touch
            // phase, so a finger can grab the knob after sliding onto it.
            if (Input.GetTouch(0).position.y >= gameObject.GetComponent<RectTransform>().transform.position.y - gameObject.GetComponent<RectTransform>().sizeDelta.y / 2)
            {
                if (Input.GetTouch(0).position.y <= gameObject.GetComponent<RectTransform>().transform.position.y + gameObject.GetComponent<RectTransform>().sizeDelta.y / 2)
                {
                    if (Input.GetTouch(0).position.x >= gameObject.GetComponent<RectTransform>().transform.position.x - gameObject.GetComponent<RectTransform>().sizeDelta.x / 2)
                    {
                        if (Input.GetTouch(0).position.x <= gameObject.GetComponent<RectTransform>().transform.position.x + gameObject.GetComponent<RectTransform>().sizeDelta.x / 2)
                        {
                            fClick1 = true;
                        }
                    }
                }
            }
        }

        if (Input.touchCount > 0)
        {
            // Runs after the grab test, so a touch that ends over the knob still releases it and
            // sends it home in the same frame.
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                fClick1 = false;
                gameObject.GetComponent<RectTransform>().transform.position = buttonPos;
                moveButton = false;
            }
        }

        changeX = gameObject.GetComponent<RectTransform>().transform.position.x - buttonPos.x;
        changeY = gameObject.GetComponent<RectTransform>().transform.position.y - buttonPos.y;
        // sY stays within -1..1 while the radius limit, which uses the height, holds. sX matches
        // it when the knob is square.
        sX = changeX / (gameObject.GetComponent<RectTransform>().sizeDelta.x * 2);
        sY = changeY / (gameObject.GetComponent<RectTransform>().sizeDelta.y * 2);

        finalDist = Mathf.Sqrt(changeX * changeX + changeY * changeY);

        if (fClick1)
        {
            if (Input.touchCount > 0)
            {
                if (dist <= gameObject.GetComponent<RectTransform>().sizeDelta.y * 2)
                {
                    if (finalDist <= gameObject.GetComponent<RectTransform>().sizeDelta.y * 2)
                    {
                        gameObject.GetComponent<RectTransform>().position = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, gameObject.GetComponent<RectTransform>().position.z);
                        moveButton = true;
                        // Moving the knob for touch 0 clears fClick2, the grab flag of the touch-1
                        // path.
                        fClick2 = false;

                    }
                }
            }

            if (Input.touchCount > 0)
            {
                // For a touch beyond the limit, the knob keeps its current radius but turns toward
                // the touch. For example, a limit of 120, a knob offset of 90 and a touch at 45
                // degrees give home + (63.6, 63.6).
                if (dist > gameObject.GetComponent<RectTransform>().sizeDelta.y * 2)
                {
                    if (finalDist <= gameObject.GetComponent<RectTransform>().sizeDelta.y * 2)
                    {
                        moveButton = true;
                        fClick2 = false;
                        gameObject.GetComponent<RectTransform>().transform.position = buttonPos + new Vector3(finalDist * Mathf.Cos(angle), finalDist * Mathf.Sin(angle), 0);
                    }
                }
            }
        }
    }

    public void SlideButton2()
    {
        // fClick2 is raised only when the rendered colour exactly equals the Button's pressed
        // colour times its colour multiplier, that is, while the UI button shows its pressed tint.
        if (gameObject.GetComponent<CanvasRenderer>().GetColor() == GetComponent<Button>().colors.pressedColor * GetComponent<Button>().colors.colorMultiplier)
        {
            fClick2 = true;
        }

        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Ended)
            {
                fClick2 = false;
                gameObject.GetComponent<RectTransform>().transform.position = buttonPos;
                moveButton = false;
            }
        }

        changeX = gameObject.GetComponent<RectTransform>().transform.position.x - buttonPos.x;
        changeY = gameObject.GetComponent<RectTransform>().transform.position.y - buttonPos.y;
        sX = changeX / (gameObject.GetComponent<RectTransform>().sizeDelta.x * 2);
        sY = changeY / (gameObject.GetComponent<RectTransform>().sizeDelta.y * 2);

        finalDist = Mathf.Sqrt(changeX * changeX + changeY * changeY);

        if (fClick2)
        {
            if (Input.touchCount > 1)
            {
                if (dist <= gameObject.GetComponent<RectTransform>().sizeDelta.y * 2)
                {
                    if (finalDist <= gameObject.GetComponent<RectTransform>().sizeDelta.y * 2)
                    {
                        gameObject.GetComponent<RectTransform>().position = new Vector3(Input.GetTouch(1).position.x, Input.GetTouch(1).position.y, gameObject.GetComponent<RectTransform>().position.z);
                        moveButton = true;
                        fClick1 = false;

                    }
                }
            }

            // This branch checks touchCount > 0 and uses dist and angle, which Update derives from
            // touch 0, so it turns the knob toward the first finger.
            if (Input.touchCount > 0)
            {
                if (dist > gameObject.GetComponent<RectTransform>().sizeDelta.y * 2)
                {
                    if (finalDist <= gameObject.GetComponent<RectTransform>().sizeDelta.y * 2)
                    {
                        moveButton = true;
                        fClick1 = false;
                        gameObject.GetComponent<RectTransform>().transform.position = buttonPos + new Vector3(finalDist * Mathf.Cos(angle), finalDist * Mathf.Sin(angle), 0);
                    }
                }
            }
        }
    }
}

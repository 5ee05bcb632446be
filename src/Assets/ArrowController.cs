/*
 * Turns touches on four on-screen arrow images into a vertical and a horizontal movement value,
 * each -1, 0 or 1, held in public fields. Update runs ArrowUp, ArrowDown, ArrowLeft and ArrowRight
 * every frame, and each of them makes the same four checks: touch 0 starting on its arrow, touch 0
 * ending, touch 1 starting on its arrow, and touch 1 ending. Up and down share ver, verM and
 * verTouch. Left and right share hor, horM and horTouch. All four share click. Only the first two
 * touches are ever looked at.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
    /// <summary>
    /// Arrow images in a screen-space UI, each with a RectTransform. The hit tests treat its
    /// position as the image centre and its sizeDelta as the full width and height in screen
    /// pixels.
    /// </summary>
    public GameObject up;
    public GameObject down;
    public GameObject left;
    public GameObject right;
    /// <summary>
    /// True while any arrow is held. When touch 1 lets go of one axis, click is set to whether the
    /// other axis is still held, so a second finger leaving does not cancel the first.
    /// </summary>
    public bool click;

    /// <summary>
    /// Set while an up/down arrow (ver) or a left/right arrow (hor) is held.
    /// </summary>
    public bool ver;
    public bool hor;

    /// <summary>
    /// Direction per axis: verM is 1 for up and -1 for down, horM is 1 for right and -1 for left,
    /// and either is 0 once released.
    /// </summary>
    public int verM;
    public int horM;
    /// <summary>
    /// Which touch index (0 or 1) pressed each axis, so that only the second touch's own release
    /// clears that axis. The value stays after release until the next press overwrites it.
    /// </summary>
    public int verTouch;
    public int horTouch;

    public float velLimit;
    public float velLimitOnly;

    // Update is called once per frame
    void Update()
    {
        // Up and down write the same fields, as do left and right. If one touch lands inside two
        // overlapping arrows in a frame, the later call's value wins.
        ArrowUp();
        ArrowDown();
        ArrowLeft();
        ArrowRight();
    }

    /// <summary>
    /// Tests a touch against the up arrow's rectangle with four bound checks, and only in the frame
    /// the touch begins, so sliding a finger onto the arrow later does not press it.
    /// </summary>
    private void ArrowUp()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // Hit test example: arrow centre (100, 200) and size (80, 80) give the box x
                // 60..140, y 160..240. A touch at (130, 230) passes all four checks, and the edges
                // count as inside.
                if (Input.GetTouch(0).position.x <= up.GetComponent<RectTransform>().transform.position.x + up.GetComponent<RectTransform>().sizeDelta.x / 2)
                {
                    if (Input.GetTouch(0).position.x >= up.GetComponent<RectTransform>().transform.position.x - up.GetComponent<RectTransform>().sizeDelta.x / 2)
                    {
                        if (Input.GetTouch(0).position.y <= up.GetComponent<RectTransform>().transform.position.y + up.GetComponent<RectTransform>().sizeDelta.y / 2)
                        {
                            if (Input.GetTouch(0).position.y >= up.GetComponent<RectTransform>().transform.position.y - up.GetComponent<RectTransform>().sizeDelta.y / 2)
                            {
                                // Pressing up with the first touch sets the vertical axis to 1 and
                                // records touch 0 as its owner.
                                click = true;
                                ver = true;
                                verM = 1;
                                verTouch = 0;
                            }
                        }
                    }
                }
            }
        }

        // Touch 0 ending clears the vertical axis and click without checking verTouch. The other
        // three methods do the same for their axes, so lifting the first finger resets both axes
        // whichever arrow it held.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                click = false;
                verM = 0;
                ver = false;
            }
        }

        // The same press test for a second finger, so up can be held while another finger holds a
        // horizontal arrow.
        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                if (Input.GetTouch(1).position.x <= up.GetComponent<RectTransform>().transform.position.x + up.GetComponent<RectTransform>().sizeDelta.x / 2)
                {
                    if (Input.GetTouch(1).position.x >= up.GetComponent<RectTransform>().transform.position.x - up.GetComponent<RectTransform>().sizeDelta.x / 2)
                    {
                        if (Input.GetTouch(1).position.y <= up.GetComponent<RectTransform>().transform.position.y + up.GetComponent<RectTransform>().sizeDelta.y / 2)
                        {
                            if (Input.GetTouch(1).position.y >= up.GetComponent<RectTransform>().transform.position.y - up.GetComponent<RectTransform>().sizeDelta.y / 2)
                            {
                                click = true;
                                ver = true;
                                verM = 1;
                                verTouch = 1;
                            }
                        }
                    }
                }
            }
        }

        if (Input.touchCount > 1)
        {
            // The verTouch check keeps a second finger that pressed elsewhere from clearing a
            // vertical arrow held by the first.
            if (Input.GetTouch(1).phase == TouchPhase.Ended && verTouch == 1)
            {
                // Example: left is held by touch 0 (hor true) and up by touch 1. Releasing touch 1
                // gives click = true and verM = 0, while horM stays -1.
                click = hor;
                verM = 0;
                ver = false;
            }
        }
    }

    /// <summary>
    /// Mirror of ArrowUp for the down arrow, writing -1 to verM. It shares the vertical fields, so
    /// its release checks also clear a held up arrow.
    /// </summary>
    private void ArrowDown()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (Input.GetTouch(0).position.x <= down.GetComponent<RectTransform>().transform.position.x + down.GetComponent<RectTransform>().sizeDelta.x / 2)
                {
                    if (Input.GetTouch(0).position.x >= down.GetComponent<RectTransform>().transform.position.x - down.GetComponent<RectTransform>().sizeDelta.x / 2)
                    {
                        if (Input.GetTouch(0).position.y <= down.GetComponent<RectTransform>().transform.position.y + down.GetComponent<RectTransform>().sizeDelta.y / 2)
                        {
                            if (Input.GetTouch(0).position.y >= down.GetComponent<RectTransform>().transform.position.y - down.GetComponent<RectTransform>().sizeDelta.y / 2)
                            {
                                click = true;
                                ver = true;
                                verM = -1;
                                verTouch = 0;
                                Debug.Log("Okay");
                            }
                        }
                    }
                }
            }
        }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                click = false;
                verM = 0;
                ver = false;
            }
        }

        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                if (Input.GetTouch(1).position.x <= down.GetComponent<RectTransform>().transform.position.x + down.GetComponent<RectTransform>().sizeDelta.x / 2)
                {
                    if (Input.GetTouch(1).position.x >= down.GetComponent<RectTransform>().transform.position.x - down.GetComponent<RectTransform>().sizeDelta.x / 2)
                    {
                        if (Input.GetTouch(1).position.y <= down.GetComponent<RectTransform>().transform.position.y + down.GetComponent<RectTransform>().sizeDelta.y / 2)
                        {
                            if (Input.GetTouch(1).position.y >= down.GetComponent<RectTransform>().transform.position.y - down.GetComponent<RectTransform>().sizeDelta.y / 2)
                            {
                                click = true;
                                ver = true;
                                verM = -1;
                                verTouch = 1;
                                Debug.Log("Okay");
                            }
                        }
                    }
                }
            }
        }

        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Ended && verTouch == 1)
            {
                click = hor;
                verM = 0;
                ver = false;
            }
        }
    }

    /// <summary>
    /// Mirror of ArrowUp on the horizontal axis for the left arrow, writing -1 to horM and the
    /// owner index to horTouch.
    /// </summary>
    private void ArrowLeft()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (Input.GetTouch(0).position.x <= left.GetComponent<RectTransform>().transform.position.x + left.GetComponent<RectTransform>().sizeDelta.x / 2)
                {
                    if (Input.GetTouch(0).position.x >= left.GetComponent<RectTransform>().transform.position.x - left.GetComponent<RectTransform>().sizeDelta.x / 2)
                    {
                        if (Input.GetTouch(0).position.y <= left.GetComponent<RectTransform>().transform.position.y + left.GetComponent<RectTransform>().sizeDelta.y / 2)
                        {
                            if (Input.GetTouch(0).position.y >= left.GetComponent<RectTransform>().transform.position.y - left.GetComponent<RectTransform>().sizeDelta.y / 2)
                            {
                                click = true;
                                hor = true;
                                horM = -1;
                                horTouch = 0;
                            }
                        }
                    }
                }
            }
        }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                click = false;
                horM = 0;
                hor = false;
            }
        }

        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                if (Input.GetTouch(1).position.x <= left.GetComponent<RectTransform>().transform.position.x + left.GetComponent<RectTransform>().sizeDelta.x / 2)
                {
                    if (Input.GetTouch(1).position.x >= left.GetComponent<RectTransform>().transform.position.x - left.GetComponent<RectTransform>().sizeDelta.x / 2)
                    {
                        if (Input.GetTouch(1).position.y <= left.GetComponent<RectTransform>().transform.position.y + left.GetComponent<RectTransform>().sizeDelta.y / 2)
                        {
                            if (Input.GetTouch(1).position.y >= left.GetComponent<RectTransform>().transform.position.y - left.GetComponent<RectTransform>().sizeDelta.y / 2)
                            {
                                click = true;
                                hor = true;
                                horM = -1;
                                horTouch = 1;
                            }
                        }
                    }
                }
            }
        }

        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Ended && horTouch == 1)
            {
                // Keeps click true when a vertical arrow is still held as the second finger lifts
                // off a horizontal arrow.
                click = ver;
                horM = 0;
                hor = false;
            }
        }
    }

    /// <summary>
    /// Right arrow version, writing 1 to horM. It shares hor, horM and horTouch with ArrowLeft.
    /// </summary>
    private void ArrowRight()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (Input.GetTouch(0).position.x <= right.GetComponent<RectTransform>().transform.position.x + right.GetComponent<RectTransform>().sizeDelta.x / 2)
                {
                    if (Input.GetTouch(0).position.x >= right.GetComponent<RectTransform>().transform.position.x - right.GetComponent<RectTransform>().sizeDelta.x / 2)
                    {
                        if (Input.GetTouch(0).position.y <= right.GetComponent<RectTransform>().transform.position.y + right.GetComponent<RectTransform>().sizeDelta.y / 2)
                        {
                            if (Input.GetTouch(0).position.y >= right.GetComponent<RectTransform>().transform.position.y - right.GetComponent<RectTransform>().sizeDelta.y / 2)
                            {
                                click = true;
                                hor = true;
                                horM = 1;
                                horTouch = 0;
                            }
                        }
                    }
                }
            }
        }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                click = false;
                horM = 0;
                hor = false;
            }
        }

        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                if (Input.GetTouch(1).position.x <= right.GetComponent<RectTransform>().transform.position.x + right.GetComponent<RectTransform>().sizeDelta.x / 2)
                {
                    if (Input.GetTouch(1).position.x >= right.GetComponent<RectTransform>().transform.position.x - right.GetComponent<RectTransform>().sizeDelta.x / 2)
                    {
                        if (Input.GetTouch(1).position.y <= right.GetComponent<RectTransform>().transform.position.y + right.GetComponent<RectTransform>().sizeDelta.y / 2)
                        {
                            if (Input.GetTouch(1).position.y >= right.GetComponent<RectTransform>().transform.position.y - right.GetComponent<RectTransform>().sizeDelta.y / 2)
                            {
                                click = true;
                                hor = true;
                                horM = 1;
                                horTouch = 1;
                            }
                        }
                    }
                }
            }
        }

        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Ended && horTouch == 1)
            {
                click = ver;
                horM = 0;
                hor = false;
            }
        }
    }
}

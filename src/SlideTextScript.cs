/*
 * Slides a UI Text into place. Start records the object's resting position and clears the text,
 * ShowMessage sets new text and moves the object one canvas width or height away, and Update eases
 * it back over about one second. Start must run before ShowMessage, because gameText is assigned
 * there.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SlideTextScript : MonoBehaviour
{

    private Text gameText;
    protected bool isAnimating = false;

    private Vector3 InitPos = new Vector3();
    private float initY;
    private Vector3 finalPos = new Vector3();
    private Vector3 startPos = new Vector3();

    protected float tweenTimer = 0.0f;

    public Canvas canvas;

    // Use this for initialization
    void Start()
    {
        gameText = gameObject.GetComponent<Text>();
        gameText.text = string.Empty;

        finalPos = gameObject.transform.position;
        startPos = finalPos;
        InitPos = gameObject.transform.position;
    }

    public void ShowMessage(string text, bool xOnly = false)
    {
        tweenTimer = 0;
        gameText.text = text;

        startPos = InitPos;
        // Unless xOnly is set, half the calls move vertically, 75% from above and 25% from below;
        // the rest move horizontally, 75% from the left and 25% from the right.
        if (UnityEngine.Random.value > 0.5f && !xOnly)
        {
            if (UnityEngine.Random.value > 0.75f)
                startPos.y = startPos.y - canvas.GetComponent<RectTransform>().rect.height;
            else
                startPos.y = startPos.y + canvas.GetComponent<RectTransform>().rect.height;
        }
        else
        {
            if (UnityEngine.Random.value > 0.25f)
                startPos.x = startPos.x - canvas.GetComponent<RectTransform>().rect.width;
            else
                startPos.x = startPos.x + canvas.GetComponent<RectTransform>().rect.width;
        }

        gameObject.transform.position = startPos;

        isAnimating = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isAnimating)
        {
            tweenTimer += Time.deltaTime;
            // The ease overshoots: at t = 0.5 it gives 1.125, past the target, before reaching 1
            // at t = 1. The last frame snaps to finalPos because tweenTimer usually passes 1
            // partway through a frame.
            gameObject.transform.position = startPos + ((finalPos - startPos) * easeOut(tweenTimer, 1.0f)); ;
            if (tweenTimer > 1.0f)
            {
                gameObject.transform.position = finalPos;
                isAnimating = false;
            }
        }
    }

    float easeIn(float t)
    {
        return 3 * t * t * t - 2 * t * t;
    }

    /// <summary>
    /// Mirrors easeIn around d: easeOut(0,1) = 1 - easeIn(1) = 0 and easeOut(1,1) = 1 - easeIn(0) =
    /// 1.
    /// </summary>
    float easeOut(float t, float d)
    {
        return d - easeIn(d - t);
    }

    float easing(float t, float b, float c, float d)
    {
        return (c * t) / d + b;
    }
}

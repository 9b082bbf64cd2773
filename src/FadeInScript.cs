/*
 * Slides its Image up by the canvas height over one second with an overshooting ease, then removes
 * this component and leaves the image in place. A static flag limits this to once per run of the
 * app; later Start calls destroy the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInScript : MonoBehaviour
{

    public static bool IsShownOnce = false;

    protected float tweenTimer = 0;
    protected Image image;
    public Canvas canvas;

    private Vector3 finalPos;
    private Vector3 startPos;

    protected bool isFadeOut = true;
    // Use this for initialization
    void Start()
    {
        if (IsShownOnce)
        {
            Destroy(this.gameObject);
            return;
        }
        image = this.gameObject.GetComponent<Image>();
        startPos = this.gameObject.transform.position;
        finalPos = startPos;
        finalPos.y = startPos.y + canvas.GetComponent<RectTransform>().rect.height;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFadeOut)
        {
            tweenTimer += Time.deltaTime;

            // easeOut maps elapsed time to progress: 0 at 0 s, 1.125 at 0.5 s and 1 at 1 s, so the
            // image overshoots before settling.
            this.gameObject.transform.position = startPos + (finalPos - startPos) * easeOut(tweenTimer, 1.0f);

            if (tweenTimer > 1.0f)
            {
                this.gameObject.transform.position = finalPos;
                isFadeOut = false;
                IsShownOnce = true;
                Destroy(this);
            }
        }
    }

    float easeOut(float t, float d)
    {
        return d - easeIn(d - t);
    }

    float easeIn(float t)
    {
        return 3 * t * t * t - 2 * t * t;
    }
}

/*
 * Shows a level's star rating on a button by swapping the sprite of one Image beneath it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvlBtnScript : MonoBehaviour
{
    public Sprite sprRate0;
    public Sprite sprRate1;
    public Sprite sprRate2;
    public Sprite sprRate3;

    // Use this for initialization
    void Start()
    {

    }

    public void SetRating(int SetRating = 0)
    {
        // GetComponentsInChildren includes this object's own Image, so index 1 is the second Image
        // in hierarchy order. Ratings outside 0 to 3 leave the sprite unchanged.
        Image[] imgChild = this.gameObject.GetComponentsInChildren<Image>();

        switch (SetRating)
        {
            case 0:
                imgChild[1].sprite = sprRate0;
                break;
            case 1:
                imgChild[1].sprite = sprRate1;
                break;
            case 2:
                imgChild[1].sprite = sprRate2;
                break;
            case 3:
                imgChild[1].sprite = sprRate3;
                break;
        }


    }

    // Update is called once per frame
    void Update()
    {

    }

}

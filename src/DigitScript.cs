using UnityEngine;
using UnityEngine.UI;

public class DigitScript : MonoBehaviour
{
    public Image image;//Get the image itself

    //Gather the number sprites
    public Sprite num0;
    public Sprite num1;
    public Sprite num2;
    public Sprite num3;
    public Sprite num4;
    public Sprite num5;
    public Sprite num6;
    public Sprite num7;
    public Sprite num8;
    public Sprite num9;
    public Sprite[] numList;//Group the sprites into a list

    // Use this for initialization
    public virtual void Start()
    {
        // This takes the first Image found on this object or its children.
        image = (Image)gameObject.GetComponentInChildren(typeof(Image));//Get the image script component
        // numList stays empty until Start runs, so changeDigit does nothing if called earlier.
        numList = new Sprite[] { num0, num1, num2, num3, num4, num5, num6, num7, num8, num9 };//Gather all the sprites
    }
    public virtual void changeDigit(int digit)//Change the digit image
    {
        // Negative digits are not filtered. A null sprite slot would clear the image.
        if (numList.Length == 10 && digit < numList.Length && image != null)
            image.sprite = numList[digit];//Change the image's thumbnail to the digit with respect to the numList
    }
}

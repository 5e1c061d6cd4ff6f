using UnityEngine;

public class LevelNameScript : MonoBehaviour
{
    // Use this for initialization
    public virtual void Start()
    {

    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    //The level name script changes the level name from regular numbers to 3 digit numbers.
    public virtual void changeLevelName(int level)
    {
        // Levels are stored from 0 but shown from 1, so level 0 displays as 001.
        level += 1;

        // For a shown level of 47: hundreds 0, tens 4, ones 7. The % 10 on hundreds keeps it a
        // single digit above 999.
        int hundreds = ((level/100) % 10),
            tens = ((level / 10) % 10),
            ones = level % 10;

        // The first three children must be the hundreds, tens and ones digits in that order.
        GameObject hundredsDigitObject = transform.GetChild(0).gameObject;
        hundredsDigitObject.GetComponent<DigitScript>().changeDigit(hundreds);//Change hundred's digit

        GameObject tensDigitObject = transform.GetChild(1).gameObject;
        tensDigitObject.GetComponent<DigitScript>().changeDigit(tens);//Change ten's digit

        GameObject onesDigitObject = transform.GetChild(2).gameObject;
        onesDigitObject.GetComponent<DigitScript>().changeDigit(ones);//Change one's digit

    }
}

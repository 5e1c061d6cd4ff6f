/*
 * Runs a level's on-screen interface. Start fetches nine child objects by index, groups them into
 * four screen arrays and enters the "Start" state. changeGameState hides the other screens'
 * objects, shows the chosen screen and picks which timer object the per-frame displayTime writes
 * to. displayTime shows elapsed level time as four DigitScript digits, and updateTimesLooked shows
 * timesChecked the same way. Button handlers either toggle the menu or forward to the TargetScript
 * on targetObject.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelCanvasScript : MonoBehaviour
{
    public GameObject targetObject;
    public int timesChecked;
    public GameObject Timer;
    public string menuState;
    public GameObject buildButtonInitial;
    public GameObject TimerStart;
    public GameObject menuButton;
    public GameObject menu;
    public GameObject checkButton;
    public GameObject menuCanvas;
    public GameObject TimerBuild;
    public GameObject timesLooked;
    public GameObject checkWinButton;
    public GameObject continueButton;
    public GameObject[] StartScreen;
    public GameObject[] BuildScreen;
    public GameObject[] CheckScreen;
    public GameObject[] GameoverScreen;
    private string gameState;
    private int time;
    public virtual void Start()
    {
        // Children 0 to 8 must be in exactly this order in the hierarchy, or the wrong objects are
        // shown and hidden.
        TimerStart = transform.GetChild(0).gameObject;
        TimerBuild = transform.GetChild(1).gameObject;
        buildButtonInitial = transform.GetChild(2).gameObject;
        checkButton = transform.GetChild(3).gameObject;
        menuButton = transform.GetChild(4).gameObject;
        menu = transform.GetChild(5).gameObject;
        timesLooked = transform.GetChild(6).gameObject;
        checkWinButton = transform.GetChild(7).gameObject;
        continueButton = transform.GetChild(8).gameObject;
        StartScreen = new GameObject[]
        {
            buildButtonInitial,
            TimerStart
        };
        BuildScreen = new GameObject[]
        {
            checkButton,
            TimerBuild,
            menuButton,
            menu,
            timesLooked
        };
        // CheckScreen and GameoverScreen hold the same objects, and TimerBuild and timesLooked are
        // also in BuildScreen. Shared objects stay visible only because changeGameState turns the
        // other screens off before turning the new one on.
        CheckScreen = new GameObject[]
        {
            checkWinButton,
            TimerBuild,
            timesLooked
        };
        GameoverScreen = new GameObject[]
        {
            checkWinButton,
            TimerBuild,
            timesLooked
        };
        changeGameState("Start");
    }

    public virtual void Update()
    {
        displayTime();
    }

    public virtual void turnOn(GameObject[] stateComponents)
    {
        for (int c = 0; c < stateComponents.Length; c++)
        {
            GameObject stateComponent = stateComponents[c];
            // The cast to object makes this a plain reference check, so it skips empty slots but
            // not destroyed Unity objects, which Unity's own == would treat as null.
            if ((object)stateComponent != null)
                stateComponent.SetActive(true);
        }
    }

    public virtual void turnOff(GameObject[] stateComponents)
    {
        for (int c = 0; c < stateComponents.Length; c++)
        {
            GameObject stateComponent = stateComponents[c];
            if ((object)stateComponent != null)
                stateComponent.SetActive(false);
        }
    }

    public virtual void showContinueButton()
    {
        continueButton.SetActive(true);
    }

    public virtual void closeMenu()
    {
        menuState = "Closed";
        menu.SetActive(false);
    }

    public virtual void openMenu()
    {
        menuState = "Open";
        menu.SetActive(true);
    }

    /// <summary>
    /// An unknown state string is still stored but changes no visibility. "Check" and "Gameover"
    /// keep whichever Timer was last chosen.
    /// </summary>
    public virtual void changeGameState(string state)
    {
        gameState = state;
        if (gameState == "Start")
        {
            Timer = TimerStart;
            turnOff(BuildScreen);
            turnOff(CheckScreen);
            turnOff(GameoverScreen);
            turnOn(StartScreen);
        }
        else
            if (gameState == "Build")
        {
            Timer = TimerBuild;
            updateTimesLooked();
            turnOff(StartScreen);
            turnOff(CheckScreen);
            turnOff(GameoverScreen);
            turnOn(BuildScreen);
            // The menu is part of BuildScreen, so it was just shown. closeMenu hides it again and
            // sets menuState to "Closed", which MenuButtonPressed's toggle relies on.
            closeMenu();
        }
        else
                if (gameState == "Check")
        {
            updateTimesLooked();
            turnOff(StartScreen);
            turnOff(BuildScreen);
            turnOff(GameoverScreen);
            turnOn(CheckScreen);
        }
        else
                    if (gameState == "Gameover")
        {
            updateTimesLooked();
            // In Gameover only the first child of checkWinButton is hidden. The button itself
            // stays on.
            checkWinButton.transform.GetChild(0).gameObject.SetActive(false);
            turnOff(StartScreen);
            turnOff(BuildScreen);
            turnOff(CheckScreen);
            turnOn(GameoverScreen);
        }
    }

    public virtual void displayTime()
    {
        // Once in Gameover, time stops updating, so the display freezes on the last value.
        if (gameState != "Gameover")
            time = (int)Time.timeSinceLevelLoad;
        int total = time;
        // Worked example: 754 seconds gives 12 minutes and 34 seconds, shown as digits 1, 2, 3, 4.
        // Minutes wrap at 60, so 3600 seconds shows 00:00.
        int minutes = (total / 60) % 60;
        int seconds = total % 60;
        int minute0 = minutes / 10;
        int minute1 = minutes % 10;
        int second0 = seconds / 10;
        int second1 = seconds % 10;
        // The current Timer needs four children, each with a DigitScript, ordered as tens of
        // minutes, minutes, tens of seconds, seconds.
        GameObject minute0Digit = Timer.transform.GetChild(0).gameObject;
        minute0Digit.GetComponent<DigitScript>().changeDigit(minute0);
        GameObject minute1Digit = Timer.transform.GetChild(1).gameObject;
        minute1Digit.GetComponent<DigitScript>().changeDigit(minute1);
        GameObject second0Digit = Timer.transform.GetChild(2).gameObject;
        second0Digit.GetComponent<DigitScript>().changeDigit(second0);
        GameObject second1Digit = Timer.transform.GetChild(3).gameObject;
        second1Digit.GetComponent<DigitScript>().changeDigit(second1);
    }

    public virtual void updateTimesLooked()
    {
        // Counts above 99 leave the display unchanged. Worked example: 37 gives 7 for the ones
        // digit and 3 for the tens digit.
        if (timesChecked <= 99)
        {
            int timesChecked0Int = timesChecked % 10;
            int timesChecked1Int = (timesChecked / 10) % 10;
            GameObject timesChecked0Digit = timesLooked.transform.GetChild(0).gameObject;
            timesChecked0Digit.GetComponent<DigitScript>().changeDigit(timesChecked0Int);
            if (timesChecked >= 10)
            {
                // With two digits, the counter is moved to x = -2 to fit the wider number.
                Vector2 anchoredPosition = timesLooked.GetComponent<RectTransform>().anchoredPosition;
                anchoredPosition.x = -2;
                timesLooked.GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
                GameObject timesChecked1Digit = timesLooked.transform.GetChild(1).gameObject;
                timesChecked1Digit.GetComponent<DigitScript>().changeDigit(timesChecked1Int);
                // The tens digit is activated only when the count is exactly 10. For higher counts
                // it is only updated, so it depends on having passed through 10 first.
                if (timesChecked == 10)
                    timesChecked1Digit.SetActive(true);
            }
        }
    }

    /// <summary>
    /// TargetScript switches the screen to Build, as it does for its own button.
    /// </summary>
    public virtual void BuildButtonPressed()
    {
        targetObject.GetComponent<TargetScript>().BuildButtonPressed();
    }

    public virtual void MenuButtonPressed()
    {
        Debug.Log(menuState);
        // Any value other than "Closed", including null before the first closeMenu, leads to
        // closeMenu.
        if (menuState == "Closed")
            openMenu();
        else
            closeMenu();
    }

    /// <summary>
    /// This handler and the ones below look up TargetScript on targetObject at each call and
    /// forward to it. They change no state here.
    /// </summary>
    public virtual void clearGridButtonPressed()
    {
        targetObject.GetComponent<TargetScript>().clearGridButtonPressed();
    }

    public virtual void clearAllGridsButtonPressed()
    {
        targetObject.GetComponent<TargetScript>().clearAllGridsButtonPressed();
    }

    public virtual void RestartLevelButtonPressed()
    {
        targetObject.GetComponent<TargetScript>().RestartLevelButtonPressed();
    }

    public virtual void ExitLevelButtonPressed()
    {
        targetObject.GetComponent<TargetScript>().ExitLevelButtonPressed();
    }

    public virtual void ContinueButtonPressed()
    {
        targetObject.GetComponent<TargetScript>().ContinueButtonPressed();
    }

    public virtual void checkButtonPressed()
    {
        targetObject.GetComponent<TargetScript>().checkButtonPressed();
    }

    public virtual void BuildAgainButtonPressed()
    {
        targetObject.GetComponent<TargetScript>().BuildAgainButtonPressed();
    }
}

using UnityEngine;

public class MenuPanelScript : MonoBehaviour
{
    private int numLevels;//The total number of levels in the game
    public GameObject MenuLevelButton;//The menu level button prefab

    public virtual void Start()
    {
        // A player with no saved level reads 0, so at least the first level button is made.
        int playerLevel = PlayerPrefs.GetInt("level");//Get the player level from saved data.
        // numLevels is read from GameControllerScript, so an object named GameController must
        // exist when the menu starts.
        numLevels = GameObject.Find("GameController").GetComponent<GameControllerScript>().numLevels;//Get the total number of levels

        //If the player level is greater than the maximum level of the game, the player level becomes the maximum level 
        if (playerLevel >= numLevels)
            playerLevel = numLevels - 1;

        //Create buttons for every level 
        for (int level = playerLevel; level >= 0; level--)
        {
            GameObject LevelButtonObject = (GameObject)Instantiate(MenuLevelButton,
                                                                     Vector3.zero,
                                                                     Quaternion.identity);//Instantiate the object
            LevelButtonObject.GetComponent<MenuLevelButtonScript>().level = level;//Set the level number 
            LevelButtonObject.transform.SetParent(transform);//set the parent to the panel
            // Resetting the scale after parenting undoes the size change the parent's scale would
            // otherwise apply.
            LevelButtonObject.transform.localScale = Vector3.one;
            // Because the loop starts at playerLevel, this test always holds and every button
            // created is turned on.
            if (level <= playerLevel)//If the level is the current player level or lower, it is turned on
                LevelButtonObject.GetComponent<MenuLevelButtonScript>().on = true;
            else//Otherwise, it remains turned off
                LevelButtonObject.GetComponent<MenuLevelButtonScript>().on = false;
        }

    }

    //Update is called once per frame
    public virtual void Update()
    {

    }
}

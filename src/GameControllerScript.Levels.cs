using UnityEngine;
using System.Collections;

public partial class GameControllerScript : MonoBehaviour
{
    public virtual void Start()
    {
        //The initial level is -1, and remains -1 until the main menu 
        //Specifies a level number.
        level = -1;

        //The level table: each level's target shape (index layer*length*width + row*width + column,
        //0 = empty, else the colour), its size and its score constants.
        Levels = new Boo.Lang.Hash[]
        {
            LevelInfo(new int[] { 1, 1, 0, 2, 0, 0, 0, 0, 0 }, 1, 30),
            LevelInfo(new int[] { 1, 1, 1, 1, 0, 0, 1, 0, 0,
                                  2, 0, 0, 0, 0, 0, 0, 0, 0 }, 2, 60),
            LevelInfo(new int[] { 3, 1, 1, 1, 1, 0, 1, 0, 0,
                                  3, 2, 0, 2, 0, 0, 0, 0, 0,
                                  3, 0, 0, 0, 0, 0, 0, 0, 0 }, 3, 90)
        };
        numLevels = Levels.Length;

        //Start the background music when the game boots
        GetComponent<AudioSource>().Play();
    }

    //A level of a 3x3 footprint, scored 10 a block, with scoreTime seconds before time costs points.
    private static Boo.Lang.Hash LevelInfo(int[] target, int height, int scoreTime)
    {
        Boo.Lang.Hash info = new Boo.Lang.Hash();
        info["target"] = target;
        info["height"] = height;
        info["length"] = 3;
        info["width"] = 3;
        info["ScoreBlockConst"] = 10;
        info["ScoreTimeConst"] = scoreTime;
        info["ScoreCheckConst"] = 1;
        return info;
    }

    //A completed level takes the player back to the level menu.
    public virtual void OnLevelComplete()
    {
        Application.LoadLevel("Menu");
    }

    //Update is called once per frame
    public virtual void Update()
    {

    }
    public virtual void OnLevelWasLoaded(int scene)
    {
        //The game controller stores hash table information for every level in the game.
        //When a scene is loaded, it calls the target object and uses the level information stored to define the level.
        if (level != -1)
        {
            // Levels is indexed directly by level, so level must lie in 0..Levels.Length-1
            // whenever it is not -1.
            Hashtable levelInfo = Levels[level];
            GameObject TargetObject =
                (GameObject)Instantiate(Target, 
                                        new Vector3(0, 0, 0), 
                                        Quaternion.identity);
            TargetScript Script=TargetObject.GetComponent<TargetScript>();
            // The target array is taken by reference from the level table rather than copied, so
            // changes made through TargetScript also show in Levels.
            Script.target = (int[])levelInfo["target"];
            TargetObject.GetComponent<TargetScript>().level = level;
            // Each entry is unboxed with an int cast, so the table must hold boxed ints under
            // these exact keys or the cast throws.
            TargetObject.GetComponent<TargetScript>().height =
                (int)(levelInfo["height"]);
            TargetObject.GetComponent<TargetScript>().length =
                (int)(levelInfo["length"]);
            TargetObject.GetComponent<TargetScript>().width =
                (int)(levelInfo["width"]);
            TargetObject.GetComponent<TargetScript>().scoreBlockConst =
                (int)(levelInfo["ScoreBlockConst"]);
            TargetObject.GetComponent<TargetScript>().scoreTimeConst =
                (int)(levelInfo["ScoreTimeConst"]);
            TargetObject.GetComponent<TargetScript>().scoreCheckConst =
                (int)(levelInfo["ScoreCheckConst"]);
            // Resetting to -1 means the next scene load builds no target unless a new level number
            // is set first.
            level = -1;
        }
    }
}

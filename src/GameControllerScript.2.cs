using UnityEngine;
using System.Collections;
using System;

[Serializable]
public partial class GameControllerScript : MonoBehaviour
{
    public GameObject Target;
    public int level;
    public Boo.Lang.Hash[] Levels;

    public virtual void Start()
    {
        //The initial level is -1, and remains -1 until the main menu 
        //Specifies a level number.
        level = -1;

        //Start the background music when the game boots
        GetComponent<AudioSource>().Play();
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

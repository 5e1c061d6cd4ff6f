/*
 * Holds inspector-editable game controller state: a target object, current level number, level
 * data and count.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public partial class GameControllerScript : MonoBehaviour {
    public GameObject Target;
    public int level;
    public Hash[] Levels;
    public int numLevels;
}

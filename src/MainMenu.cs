/*
 * Menu button handlers that each load a scene and keep the object named GameController alive
 * across the load.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
	}

    public virtual void StartButtonPressed()
    {
        Application.LoadLevel("Menu");
        DontDestroyOnLoad(GameObject.Find("GameController")); 
    }

    public virtual void AboutButtonPressed()
    {
        Application.LoadLevel("Tutorial");
        DontDestroyOnLoad(GameObject.Find("GameController"));
    }
}

using UnityEngine;

[System.Serializable]
public class PlayerScript : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
        // GetInt gives 0 when nothing is saved, so a first launch goes straight to the tutorial.
        if(PlayerPrefs.GetInt("level") == 0)
        {
            Application.LoadLevel("Tutorial");
            DontDestroyOnLoad(GameObject.Find("GameController"));
        }
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}

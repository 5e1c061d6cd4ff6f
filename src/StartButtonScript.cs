using UnityEngine;

[System.Serializable]
public class StartButtonScript : MonoBehaviour {

    public GameObject mainMenu;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

    public virtual void OnMouseDown()
    {
        mainMenu.GetComponent<MainMenu>().StartButtonPressed();
    }
}

/*
 * Steps through its children as tutorial pages, showing one at a time and wrapping back to the
 * first after the last.
 */
using UnityEngine;

[System.Serializable]
public class TutorialCanvasScript : MonoBehaviour {

    public int currentIndex;

	// Use this for initialization
	public virtual void Start () {
        currentIndex = 0;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

    public virtual void loadNextTutoral()
    {
        transform.GetChild(currentIndex).gameObject.SetActive(false);
        // With 4 children, page 3 is hidden and page 0 is shown.
        transform.GetChild((currentIndex + 1) % transform.childCount).gameObject.SetActive(true);

        currentIndex = (currentIndex + 1) % transform.childCount;
    }

    public virtual void goHome()
    {
        Application.LoadLevel("Menu");
    }
}

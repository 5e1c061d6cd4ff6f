using UnityEngine;

public class GC1Script : MonoBehaviour {
    public Transform grid;
    // Use this for initialization
    public virtual void Start () {

	}
	// Update is called once per frame
	public virtual void Update () {
	    //Wait until the grid is found.
        if (grid == null)
        {
            
            GameObject newObj = GameObject.Find("Blueprint(Clone)");
            if (newObj != null)//If a grid has actually been found
            {
                int numOfChildren = newObj.transform.GetChildCount();//Find out how many grids there are.
                // Layer 1's grid is child 2, because the main grid sits at child 0.
                if (numOfChildren > 2)//If the grid related to this button is present
                {
                    grid = newObj.transform.GetChild(2);//There are more than 2 children objects, so we know the grid exists
                    Vector3 gridMinScreen = Camera.main.WorldToScreenPoint(new Vector3(grid.position.x - .4f, grid.position.y - .4f, grid.position.z));//Create a screen coordinate adjustment with respect to the grid
                    Vector3 gridMaxScreen = Camera.main.WorldToScreenPoint(new Vector3(grid.position.x + 1.55f, grid.position.y + 1.55f, grid.position.z));//Create a screen coordinate adjustment with respect to the grid
                    //We sandwich this object over the grid by making the two object's edges adjust to one another.
                    gameObject.GetComponent<RectTransform>().position = gridMinScreen;
                    GetComponent<RectTransform>().sizeDelta = gridMaxScreen - gridMinScreen;
                }
                else//Otherwise, the grid has not yet spawned
                {
                    grid = transform;
                    // If layer 1 is missing when the blueprint is first found, this overlay is
                    // disabled and its Update never runs again.
                    gameObject.SetActive(false);//Make sure the object is turned off.
                }
            }
            
        }
	}
}

using UnityEngine;

public class GC0Script : MonoBehaviour
{
    public Transform grid;
    // Use this for initialization
    public virtual void Start()
    {

    }
    // Update is called once per frame
    public virtual void Update()
    {
        //Wait until the grid is found.
        if (grid == null)
        {
            GameObject newObj = GameObject.Find("Blueprint(Clone)");
            if (newObj != null)//If a grid has actually been found
            {
                // Child 0 is the main grid, so layer 0's grid appears only once there are at least
                // 2 children.
                int numOfChildren = newObj.transform.GetChildCount();//Find out how many grids there are.
                if (numOfChildren > 1)//If the grid related to this button is present
                {
                    grid = newObj.transform.GetChild(1);//There are more than 1 children objects, so we know the grid exists
                    // The overlay spans from 0.4 below the grid's origin to 1.55 above it, in
                    // world units, projected to screen space.
                    Vector3 gridMinScreen = Camera.main.WorldToScreenPoint(new Vector3(grid.position.x - .4f, grid.position.y - .4f, grid.position.z));//Create a screen coordinate adjustment with respect to the grid
                    Vector3 gridMaxScreen = Camera.main.WorldToScreenPoint(new Vector3(grid.position.x + 1.55f, grid.position.y + 1.55f, grid.position.z));//Create a screen coordinate adjustment with respect to the grid
                    //We sandwich this object over the grid by making the two object's edges adjust to one another.
                    gameObject.GetComponent<RectTransform>().position = gridMinScreen;
                    // sizeDelta takes the screen-space difference, which assumes the
                    // RectTransform's anchors are not stretched.
                    GetComponent<RectTransform>().sizeDelta = gridMaxScreen - gridMinScreen;
                }
                else//Otherwise, the grid has not yet spawned
                    grid = transform;
            }
        }
    }
}

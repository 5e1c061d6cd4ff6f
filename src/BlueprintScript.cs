using UnityEngine;

//Tha blueprint script initializes the grids with the information gathered from the custom level editor.
public class BlueprintScript : MonoBehaviour
{
    public int height;
    public int width;
    public int length;
    public int numColors;
    public GameObject currentObject;
    public GameObject Grid;
    public GameObject MainGrid;
    public GameObject targetObject;
    public GameObject canvasObject;
    public int activeGrid;
    private float gridScale = .8f;
    private float mainGridScale = 2.5f;

    public GameObject MainGridObject;

    // Use this for initialization
    public virtual void Start()
    {
        // The top layer starts as the active one.
        activeGrid = height - 1;
        // The main grid is created first, so it is child 0 and the layer grids are children
        // 1..height. clickedGrid relies on that order.
        initMainGrid();
        initGrids();
        transform.localPosition = new Vector3(-5,-8.7f,10);
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }
    public virtual void initGrids()
    {
        for (int ii = 0; ii < height; ii++)
        {
            GameObject GridObject =
                (GameObject)Instantiate(Grid,
                                        transform.position,
                                        Quaternion.identity);//Instantiate the GridObject

            GridObject.GetComponent<GridScript>().height = height;//Set height
            GridObject.GetComponent<GridScript>().width = width;//Set Width
            GridObject.GetComponent<GridScript>().length = length;//Set Length
            GridObject.GetComponent<GridScript>().id = ii;//Set ID
            GridObject.GetComponent<GridScript>().gridScale = gridScale;//Set the scale
            GridObject.GetComponent<GridScript>().currentObject = currentObject; //Set currentObject
            GridObject.GetComponent<GridScript>().mainGridObject = MainGridObject;//Set MainGridObject
            // Layer grids are parented in id order, so grid ii ends up at child index ii+1.
            GridObject.transform.parent = transform;//Set parent 
            GridObject.GetComponent<GridScript>().canvasObject=canvasObject;//Set canvasObject
            GridObject.GetComponent<GridScript>().blueprintObject=this.gameObject;//Set the blueprintObject
        }
    }
    public virtual void initMainGrid()
    {
        MainGridObject =
            (GameObject)Instantiate(MainGrid,
                                    transform.position,
                                    Quaternion.identity);//Instantiate the grid
        MainGridObject.GetComponent<MainGridScript>().height = height;//Set the height
        MainGridObject.GetComponent<MainGridScript>().width = width;//Set the width
        MainGridObject.GetComponent<MainGridScript>().length = length;//Set the length
        MainGridObject.GetComponent<MainGridScript>().numColors = numColors;
        MainGridObject.GetComponent<MainGridScript>().id = activeGrid;//Set the activeGrid ID
        MainGridObject.GetComponent<MainGridScript>().currentObject = currentObject;//Set the current object
        MainGridObject.GetComponent<MainGridScript>().mainGridScale = mainGridScale;//Set the scale
        MainGridObject.GetComponent<MainGridScript>().targetObject = targetObject;//Set the targetObject
        MainGridObject.transform.parent = transform;//Set the parent as this object
    }
    public virtual void clickedGrid(int id)
    {
        // current is a flat array laid out layer, then row, then column: index =
        // layer*length*width + row*width + column.
        int[] currentArray = currentObject.GetComponent<CurrentScript>().current;
        // The guide must be the last child of the current object, since it is instantiated after
        // all the cubes.
        Transform Child = currentObject.transform.GetChild(currentObject.transform.childCount-1);
        Vector3 ChildLocalPosition = Child.localPosition;
        // The guide moves to the chosen layer. For layer 2, y = 2-3+0.02 = -0.98; the small offset
        // lifts it just above the layer.
        ChildLocalPosition.y = id-3 + 0.02f;
        Child.localPosition = ChildLocalPosition;
        MainGridObject.GetComponent<MainGridScript>().id = id;//Set the id for the new grid.
        for (int ii = 0; ii < length; ii++)
        {
            for (int jj = 0; jj < width; jj++)
            {
                // Main grid children must be its cells in row-major order, with index = row*width
                // + column.
                Transform ChildObject = MainGridObject.transform.GetChild(ii * width + jj);
                // For a 3x3 layer with id 1, row 2, column 0: 1*9 + 2*3 + 0 = 15.
                ChildObject.GetComponent<MainPlaneScript>().changeMaterial(currentArray[id * length * width + ii * width + jj]);//Change the material to the active material in the current position
            }
        }
        // Only the clicked layer is drawn with the "on" materials; all the others are switched to
        // "off".
        for(int ii=0;ii<height;ii++)//Display the active grid levels as well as the non active levels.
            transform.GetChild(ii+1).gameObject.GetComponent<GridScript>().turnOn(id==ii);
    }
}

using UnityEngine;

//The grid script is an intermediary between the Blueprint Script and the individual planes.
//We initialize our grid an array of planes.
//In addition, we allow for click events to modify the level editor. (In this case, the blueprint which is the object
//containing these grid scripts as children objects).
public class GridScript : MonoBehaviour
{
    public int height;//Height of grid
    public int length;//Length of grid
    public int width;//Width of grid

    public int id;//id of grid

    public Material[] cellOnMaterials;//Materials based on this grid that is the active grid
    public Material[] cellOffMaterials;//Materials based on this grid that is the passive grid


    public GameObject blueprintObject;//The blueprintObject as a reference
    public GameObject currentObject;//The currentObject as a reference
    public GameObject mainGridObject;//The mainGridObject as a reference
    public float gridScale;
    public GameObject canvasObject;//Reference to the canvasObject (See: CanvasScript.cs);
    /// <summary>
    /// Never filled here; the planes are reached as children instead.
    /// </summary>
    public GameObject[] PlaneObjectArr;//Plane objects in a 1 dimensional array
    public GameObject Plane;//The plane gameobject to be instantiated in the initPlanes function

    // Use this for initialization
    public virtual void Start()
    {
        // Planes are created before the scale is applied. Because they are parented afterwards,
        // they take on that scale.
        initPlanes();
        transform.localScale = new Vector3(gridScale, gridScale, gridScale);
        // Layers stack upward by id, each offset by gridScale*(width+0.7).
        transform.position = transform.position+new Vector3(.3f, id*gridScale*(width+.7f), 0);

        //Move the guide
        Transform guide = currentObject.transform.GetChild(currentObject.transform.childCount - 1);
        Vector3 localPosition = guide.localPosition;
        localPosition.y = id-3 + 0.02f;
        guide.localPosition = localPosition;
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }
    public virtual void initPlanes()
    {
        //Define all the planes of the grid using the current dimensionality of the grid
        for (int ii = 0; ii < length; ii++)
        {
            for (int jj = 0; jj < width; jj++)
            {
                GameObject PlaneObject =
                    (GameObject)Instantiate(Plane,
                                            transform.position,
                                            Quaternion.identity);//Set the object
                // The plane id is the same flat index used in current.
                PlaneObject.GetComponent<PlaneScript>().id = id*length*width + ii * width + jj;//Set the id
                PlaneObject.GetComponent<PlaneScript>().i = ii;//Set the i value
                PlaneObject.GetComponent<PlaneScript>().j = jj;//Set the j value
                PlaneObject.GetComponent<PlaneScript>().gridScale = gridScale;//Set the scale
                PlaneObject.transform.parent = transform;
            }
        }
    }

    //If the grid is clicked on, change the mainGrid to this grid
    public virtual void OnMouseOver()
    {
        // OnMouseOver only fires while the pointer is over this grid's collider; the button-down
        // check limits it to the click frame.
        if (Input.GetMouseButtonDown(0))//If the mouse button is clicked on
        {
            blueprintObject.GetComponent<BlueprintScript>().clickedGrid(id);//Change the the grid
        }
    }
    //Turn on this grid.
    public virtual void turnOn(bool on)
    {
        for (int ii = 0; ii < length; ii++)
        {
            for (int jj = 0; jj < width; jj++)
            {
                // color must be a valid index into both cellOnMaterials and cellOffMaterials.
                int color = currentObject.GetComponent<CurrentScript>().current[id * length * width + ii * width + jj];
                Debug.Log("Grid Color: " + color + " ID: " + id);
                if (on)//Based on the color, if this grid is activated, change the colors.
                    //NOTE: the object at index [ii * width + jj] should be the plane with grid alignment (ii,jj).
                    transform.GetChild(ii * width + jj).gameObject.GetComponent<Renderer>().material = cellOnMaterials[color];
                else//Otherwise, the opacity of the colors changes.
                    transform.GetChild(ii * width + jj).gameObject.GetComponent<Renderer>().material = cellOffMaterials[color];

            }
        }
    }
}

/*
 * Builds a length by width grid of clickable plane cells for one layer of the structure and clears
 * their colours. initPlanes gives each plane its grid coordinates, the shared settings and the
 * cube it controls in currentObject, then parents the plane here. id selects the layer, and each
 * plane reads it back whenever it recolours, so changing id retargets every plane without
 * rebuilding them.
 */
using UnityEngine;

[System.Serializable]
public class MainGridScript : MonoBehaviour {

    public int height;

    public int length;

    public int width;

    public int numColors;

	public int id;

    public float mainGridScale;
    
    public GameObject currentObject;

    public GameObject targetObject;

    public GameObject MainPlane;

	// Use this for initialization
	public virtual void Start () {
        // Planes are created and parented before the scale and offset below, so they are scaled
        // and moved along with this grid.
        initPlanes();
        transform.localScale = transform.localScale * mainGridScale;
        transform.position = transform.position + new Vector3(3.8f, 0.7f, 0);
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

    public virtual void initPlanes()
    {
        for (int i = 0; i < length; i++) 
        {
            for (int j = 0; j < width; j++) 
            {
                GameObject mainPlane = (GameObject)Instantiate(MainPlane, transform.position, Quaternion.identity);
                mainPlane.GetComponent<MainPlaneScript>().i = i;
                mainPlane.GetComponent<MainPlaneScript>().j = j;
                mainPlane.GetComponent<MainPlaneScript>().length = length;
                mainPlane.GetComponent<MainPlaneScript>().width = width;
                mainPlane.GetComponent<MainPlaneScript>().mainGridScale = mainGridScale;
                mainPlane.GetComponent<MainPlaneScript>().numColors = numColors;
                mainPlane.GetComponent<MainPlaneScript>().currentObject = currentObject;
                // Cubes are stored layer by layer, length*width per layer; with length 3, width 3,
                // id 1, i 2 and j 0 the child index is 9 + 6 + 0 = 15.
                mainPlane.GetComponent<MainPlaneScript>().cube = currentObject.transform.GetChild(id*length*width + i*width + j).gameObject;
                mainPlane.GetComponent<MainPlaneScript>().targetObject = targetObject;
                mainPlane.GetComponent<MainPlaneScript>().mainGridObject = gameObject;
                mainPlane.transform.parent = transform;
            }
        }
    }

    public virtual void clearGrid()
    {
        // Setting colour 0 through SetMaterial also hides the linked cube and zeroes its entry in
        // the current array for the active layer.
        for(int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.GetComponent<MainPlaneScript>().SetMaterial(0);
    }

    public virtual void clearAllGrids()
    {
		// SetMaterial reads the layer from this grid's id, so each pass sets id to one layer and
		// the same planes clear that layer; the saved id is put back afterwards.
		int currId = id;
        for(int i= 0; i < height; i++)
		{
			id = i;
			for(int j = 0; j < transform.childCount; j++)
            	transform.GetChild(j).gameObject.GetComponent<MainPlaneScript>().SetMaterial(0);
 		}
		id = currId;
    }
}

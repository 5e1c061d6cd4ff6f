/*
 * One cell of a layer grid that cycles its colour on click and pushes that colour to the matching
 * cube, to the current array and to a mirrored cell elsewhere in the blueprint.
 */
using UnityEngine;

[System.Serializable]
public class MainPlaneScript : MonoBehaviour {

    public int length;

    public int width;

    public int i;

    public int j;

    public int numColors;

    public float mainGridScale;

    public Material[] cellMaterials;

    public int color;

    public GameObject cube;

    public GameObject currentObject;

    public GameObject targetObject;

    public GameObject mainGridObject;

	// Use this for initialization
	public virtual void Start () {
        // Offsets by column j on x and by row i on y, one mainGridScale step per cell.
        transform.position = transform.position + new Vector3(mainGridScale*j, mainGridScale*i, 0);
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

    public virtual void OnMouseOver()
    {
        if(Input.GetMouseButtonDown(0))
        {
            // Cycles through 0, 1, ..., numColors-1 and back to 0, so numColors must be at least
            // 1.
            color = (color + 1)%numColors;
            SetMaterial(color);
        }
    }

    public virtual void SetMaterial(int c)
    {
		// The layer comes from the owning grid at call time, which lets clearAllGrids retarget it
		// by changing id.
		int id = mainGridObject.GetComponent<MainGridScript>().id;
        color = c;
        // Colour 0 hides the cube and colour 1 shows it; higher colours leave its active state as
        // it is.
        if (c == 0)
            currentObject.transform.GetChild(id*length*width + i*width + j).gameObject.SetActive(false);
        else if (c == 1)
            currentObject.transform.GetChild(id*length*width + i*width + j).gameObject.SetActive(true);
		currentObject.GetComponent<CurrentScript>().current[id*length*width + i*width + j] = c;
        gameObject.GetComponent<Renderer>().material = cellMaterials[c];

        // The grandparent is the blueprint, whose child 0 is the main grid; id + 1 picks the
        // sibling for this layer, and its cell i*width + j gets the same material.
        transform.parent.parent.GetChild(id + 1).GetChild( i*width + j).gameObject.GetComponent<Renderer>().material = cellMaterials[c];
        currentObject.transform.GetChild(id*length*width + i*width + j).GetComponent<Cube>().changeMaterial(c);

    }

    /// <summary>
    /// Recolours only this plane, without touching cubes or the current array.
    /// </summary>
    public virtual void changeMaterial(int c)
    {
        color = c;
        gameObject.GetComponent<Renderer>().material = cellMaterials[c];
    }
}

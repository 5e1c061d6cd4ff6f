using UnityEngine;

[System.Serializable]
public class PlaneScript : MonoBehaviour {

    public int id;

    public int i;

    public int j;

    public float gridScale;

    public int gridNumber;

	// Use this for initialization
	public virtual void Start () {
        // Moves the plane to column j along x and row i along y, spaced by gridScale.
        transform.position = transform.position + new Vector3(gridScale*j, gridScale*i,0);
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

}

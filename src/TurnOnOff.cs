/*
 * Treats its children as a square grid and toggles one on click. Each child is tagged with the
 * parent tag plus its row and column digits and starts black. A click whose hit collider has a
 * matching tag flips that child between black and white, and shows or hides the first object
 * tagged "r" plus that tag.
 */
using UnityEngine;

[System.Serializable]
public class TurnOnOff : MonoBehaviour {

    public int numCols;

    public Cube CubeScript;

	// Use this for initialization
	public virtual void Start () {
        int childCount = transform.GetChildCount();

        // Assumes a square count, so 9 children give 3 columns.
        numCols = Mathf.RoundToInt(Mathf.Sqrt(childCount));

        for(int i = 0; i < childCount; i++)
        {
            Transform child = transform.GetChild(i); 
            // Joined as text: parent tag "1", 3 columns and child 5 give "1" + "1" + "2" = "112".
            child.tag = transform.tag + i/numCols + i%numCols;
            child.gameObject.GetComponent<Renderer>().material.color = Color.black;
        }
	}
	
	// Update is called once per frame
	public virtual void Update () {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = new RaycastHit();

        if (Input.GetMouseButtonDown (0))
            if (Physics.Raycast (ray, out hit))
                foreach (Transform child in transform) 
                {
                    if (hit.collider.tag == child.tag) 
                    {
                        // Only the first object found with the "r" tag is used.
                        GameObject rGo = GameObject.FindGameObjectsWithTag("r" + child.tag)[0];

                        int tagIndice = int.Parse(child.tag);

                        int index = numCols*numCols*tagIndice/100 + numCols*((tagIndice/10)%10) + tagIndice%10;

                        if(child.gameObject.GetComponent<Renderer>().material.color == Color.black) 
                        {
                            child.gameObject.GetComponent<Renderer>().material.color = Color.white;
							
                            // Scale 1 shows the linked object, and scale 0 in the other branch
                            // shrinks it out of sight.
                            rGo.transform.localScale = new Vector3(1,1,1);
                        }
                        else 
                        {
                            child.gameObject.GetComponent<Renderer>().material.color = Color.black;
							
                            rGo.transform.localScale = new Vector3(0,0,0);
                        }
                    }
                }
	}

    public virtual void Main()
    {
        CubeScript = GameObject.Find("Cube").GetComponent<Cube>();
    }
}

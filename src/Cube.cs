using UnityEngine;

public class Cube : MonoBehaviour
{
    public Material[] materials;
    // Use this for initialization
    public virtual void Start()
    {
		// This sets anti-aliasing for the whole game, not only this cube, each time a cube starts.
		QualitySettings.antiAliasing = 8;

	}
    
    // Update is called once per frame
    public virtual void Update()
    {
    
    }
    public virtual void changeMaterial(object color)//Change this cube object material
    {
        // color must box an int that is a valid index into materials, or the cast or the indexing
        // throws.
        GetComponent<Renderer>().material = materials[((int)color)];//Materials are gathered with respect to color.
    }
}

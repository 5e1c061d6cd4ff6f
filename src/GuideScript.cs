using UnityEngine;

//A guide object exists to help the user.
//The guide object informs the user where the bounding box is, anticipating his expansion of the living architecture.
public class GuideScript : MonoBehaviour
{
    /// <summary>
    /// Declared only; nothing in this class reads or sets it.
    /// </summary>
    public bool firstTouch;
    // Use this for initialization
    public virtual void Start()
    {

    }

    // Update is called once per frame
    public virtual void Update()
    {

    }
}

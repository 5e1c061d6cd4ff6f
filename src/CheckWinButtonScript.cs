using UnityEngine;

public class CheckWinButtonScript : MonoBehaviour
{
    public GameObject targetObject;//object containing information about the current level

    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }
    public virtual void OnMouseDown()
    {
        targetObject.GetComponent<TargetScript>().checkButtonPressed();
    }
}

using UnityEngine;

public class CanvasScript : MonoBehaviour
{
    /// <summary>
    /// Only a declared string field; no state values are set here.
    /// </summary>
    public string gameState;

    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }
}

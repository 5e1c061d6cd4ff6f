/*
 * Unity calls OnMouseDown when this object's collider is clicked, and the click is passed to the
 * target's TargetScript.
 */
using System;
using UnityEngine;

[Serializable]
public class BuildAgainButtonScript : MonoBehaviour
{
    public GameObject targetObject;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        // targetObject must be assigned and must carry a TargetScript.
        targetObject.GetComponent<TargetScript>().BuildAgainButtonPressed();
    }
}

/*
 * Relays a click on this object's collider to BuildButtonPressed on the assigned target's
 * TargetScript.
 */
using System;
using UnityEngine;

[Serializable]
public class BuildButtonScript : MonoBehaviour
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
        targetObject.GetComponent<TargetScript>().BuildButtonPressed();
    }
}

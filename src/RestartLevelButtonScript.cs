/*
 * Passes a mouse click on this object's collider to the TargetScript on targetObject by calling
 * its RestartLevelButtonPressed method.
 */
using System;
using UnityEngine;

[Serializable]
public class RestartLevelButtonScript : MonoBehaviour
{
	/// <summary>
	/// Must be assigned and carry a TargetScript, or a click throws.
	/// </summary>
	public GameObject targetObject;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnMouseDown()
	{
		targetObject.GetComponent<TargetScript>().RestartLevelButtonPressed();
	}
}

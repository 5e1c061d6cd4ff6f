using System;
using UnityEngine;

/// <summary>
/// Holds no fields or handlers.
/// </summary>
[Serializable]
public class BuildButton : MonoBehaviour
{
    public BuildButton()
    {
    }

    /// <summary>
    /// Empty; the component adds no behaviour to its object.
    /// </summary>
    public virtual void Main()
    {
    }
}

/*
 * Lines a star up in a row by its id, then spins it ever slower while it grows from zero to its
 * original scale over 100 frames.
 */
using System;
using UnityEngine;

[Serializable]
public class StarScript : MonoBehaviour
{
	public int id;

	private int speed = 100;

	private int xrotation = -45;

	private int yrotation = 90;

	private Vector3 scale;

	public virtual void Start()
	{
		Vector3 localPosition = transform.localPosition;
		// With id 1 the x stays the same; with id 3 it moves 6.4 units.
		localPosition.x = localPosition.x + 3.2f * (id - 1);
		localPosition.y = -2.8f;
		transform.localPosition = localPosition;
		transform.localEulerAngles = new Vector3(0f, yrotation, 0f);
		transform.Rotate(Vector3.up, xrotation);
		scale = transform.localScale;
		transform.localScale = new Vector3(0f, 0f, 0f);
	}

	public virtual void Update()
	{
		if (speed > 0)
		{
			// The first frame turns the star 100 degrees and leaves speed at 99, so the scale is
			// 1%; when speed reaches 0 the scale is full and the updates stop.
			transform.Rotate(Vector3.down, speed--);
			transform.localScale = scale * (1f - speed / 100f);
		}
	}
}

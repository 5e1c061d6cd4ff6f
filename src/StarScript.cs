using System;
using UnityEngine;

[Serializable]
public class StarScript : MonoBehaviour
{
	public int id;

	private int speed;

	private int xrotation;

	private int yrotation;

	private Vector3 scale;

	public StarScript()
	{
		this.speed = 100;
		this.xrotation = -45;
		this.yrotation = 90;
	}

	public virtual void Start()
	{
		Vector3 localPosition = base.transform.localPosition;
		Vector3 localPosition2 = base.transform.localPosition;
		// Star 1 keeps its x; each next id shifts 3.2 units right, so id 3 lands 6.4 further.
		float x = localPosition2.x = localPosition.x + 3.2f * (float)(this.id - 1);
		Vector3 vector2 = base.transform.localPosition = localPosition2;
		Vector3 localPosition3 = base.transform.localPosition;
		float y = localPosition3.y = -2.8f;
		Vector3 vector3 = base.transform.localPosition = localPosition3;
		base.transform.localEulerAngles = new Vector3(0f, (float)this.yrotation, 0f);
		base.transform.Rotate(Vector3.up, (float)this.xrotation);
		// Save the authored scale before zeroing it, because Update grows toward this saved value.
		this.scale = base.transform.localScale;
		base.transform.localScale = new Vector3(0f, 0f, 0f);
	}

	public virtual void Update()
	{
		if (this.speed > 0)
		{
			// Post-decrement turns by the old speed, so the spin slows from 100 degrees to 1 over
			// 100 frames.
			base.transform.Rotate(Vector3.down, (float)this.speed--);
			// The scale grows from 1/100 to full; at speed 50 it is half the saved scale.
			base.transform.localScale = this.scale * (1f - (float)this.speed / 100f);
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * Ends the level when the assigned Player object collides with this object's 2D collider.
 */
using UnityEngine;

public class EventHandler : MonoBehaviour {

	public GameObject Target;
	public GameObject Player;

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject == Player)
			FindObjectOfType<GameControllerScript>().OnLevelComplete();
	}
}

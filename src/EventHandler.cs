using UnityEngine;

public class EventHandler : MonoBehaviour {

	public GameObject Target;
	public GameObject Player;

	void OnCollisionEnter2D(Collision2D player)
	{
		// Only the assigned Player object completes the level; collisions with any other object
		// are ignored.
		if (player.gameObject == Player)
			FindObjectOfType<GameControllerScript>().OnLevelComplete();
	}
}

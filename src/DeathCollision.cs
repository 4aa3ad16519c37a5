/*
 * Any collider entering this trigger kills the player through the scene's gameEngine, except after
 * the level has been completed.
 */
using UnityEngine;

public class DeathCollision : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		GameObject engineObj = GameObject.Find("gameEngine");
		GameEngine gameEngine = engineObj.GetComponent<GameEngine>();
		if (!gameEngine.LevelCompleted()) {
			gameEngine.Death();
		}
	}
}

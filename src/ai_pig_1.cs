using UnityEngine;

public class AI_Pig_1 : MonoBehaviour {

	/*
	 * switchToIdle
	 * Seconds in which the idle animation is played.
	 */
	public void switchToIdle(float seconds) {
		GetComponent<Animation>().Play("Pig_001_Idle");
		// Invoke finds the method by name, so renaming switchToMove stops the switch without any
		// error.
		Invoke("switchToMove", seconds);
	}

	public void switchToMove() {
		GetComponent<Animation>().Play("Pig_001_Run");
	}
}

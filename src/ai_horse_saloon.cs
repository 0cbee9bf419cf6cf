/*
 * Cycles the horse between its reaction and idle animations through chained Invoke calls.
 */
using UnityEngine;

public class AI_Horse_Saloon : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes its maximum, so each wait is 3 or 4 seconds.
		Invoke("startReaction",Random.Range(3,5));
	}

    private void startReaction()
    {
        this.GetComponent<Animation>().Play("Horse_001_reaction");
        Invoke("switchToIdle", 1.5f);
    }

    public void switchToIdle()
    {
        this.GetComponent<Animation>().Play("Horse_001_idle");
        Invoke("startReaction", Random.Range(3, 5));
    }
}

using UnityEngine;

public class AI_GenerateSmoke : MonoBehaviour {

	private float timeSpend;

	public GameObject particleObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (this.gameObject.activeInHierarchy == true) {
			// This counts frames, not seconds, so the smoke rate depends on frame rate; at 60 fps
			// one puff is about 1.25 s.
			timeSpend++;
			
			if (timeSpend >= 75) {
				timeSpend = 0;
				
				// Each copy is a new object and is never destroyed here, so the particle prefab
				// must clean itself up.
				GameObject go = GameObject.Instantiate(particleObject);
				go.transform.position = this.gameObject.transform.position;
				go.gameObject.SetActive(true);
			}
		}
	}
}

using UnityEngine;

public class flower_animation_test : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Plays Scene on load, with no gating and nothing hidden.
		GetComponent<Animation>().Play("Scene");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

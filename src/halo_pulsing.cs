using UnityEngine;

public class halo_pulsing : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Calls Stop every frame while idle; nothing here starts the clip.
		if(GetComponent<Animation>().isPlaying == false){
			GetComponent<Animation>().Stop();
		}
	}
}

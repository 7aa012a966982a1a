/*
 * Keeps to_show visible only while the Scene clip plays: start_animation shows the objects and
 * plays it, and Update hides them again as soon as no clip is playing.
 */
using UnityEngine;

public class flower_animation : MonoBehaviour {
	public GameObject[] to_show;

	void Start () {
		show_stuff(false);
	}

	public void start_animation(){
		show_stuff(true);
		GetComponent<Animation>().Play("Scene");
	}

	void Update(){
		// Also true before start_animation is first called, so the objects are hidden every frame
		// until playback begins.
		if(GetComponent<Animation>().isPlaying == false){
			GetComponent<Animation>().Stop();
			show_stuff(false);
		}
	}

	private void show_stuff(bool flag){
		for(int i=0; i < to_show.Length; i++){
			to_show[i].SetActive(flag);
		}
	}
}

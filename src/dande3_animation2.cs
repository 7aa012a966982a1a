/*
 * Plays the third card's clip only when the shared arrow_control on "core" has reached index 2 or
 * more, then moves the arrow on to index 3. Update reveals parts of the scene by clip time: it
 * hides a circle after 8 s and shows four ants after 13 s. reset_animation hides to_show and stops
 * the clip, which rewinds it to 0.
 */
using UnityEngine;

public class dande3_animation2 : MonoBehaviour {
	public GameObject[] to_show;
	public GameObject ant1;
	public GameObject ant2;
	public GameObject ant3;
	public GameObject ant4;
	
	// Use this for initialization
	void Start () {
		reset_animation();
	}
	
	public void reset_animation(){
		show_stuff(false);
		GetComponent<Animation>().Stop();
	}
	
	public void start_animation(){
		int ind = GameObject.Find("core").GetComponent<arrow_control>().curr_index;
		
		// Below index 2 the call does nothing, so cards must be reached in order.
		if(ind >= 2) { 
			show_stuff(true);
			GetComponent<Animation>().Play("Take 001");
			GameObject.Find("core").GetComponent<arrow_control>().activate_arrow_index(3);
		}
	}
	
	void Update(){
		// Clip time is checked every frame, so the circle stays hidden for the rest of playback
		// once time passes 8.
		if(GetComponent<Animation>()["Take 001"].time > 8){
			GameObject circle_obj = transform.Find("sleeping/Capsule002/polySurface9").gameObject;
			circle_obj.SetActive(false);
		}
		// Nothing in this class deactivates the ants again, including reset_animation.
		if(GetComponent<Animation>()["Take 001"].time > 13){ 
			ant1.SetActive(true);
			ant2.SetActive(true);
			ant3.SetActive(true);
			ant4.SetActive(true);
		}

	}
	
	private void show_stuff(bool flag){
		for(int i=0; i < to_show.Length; i++){
			to_show[i].SetActive(flag);
		}
	}
}

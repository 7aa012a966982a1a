/*
 * Plays the fifth card's clip at 1.5× speed once arrow_control on "core" is at index 3 or more;
 * the exact gate is index 4, and the arrow then advances to 5. Update uses clip time to drive
 * sparkles and to start the flower on the sixth card.
 */
using UnityEngine;

public class dande5_animation : MonoBehaviour {
	public GameObject[] to_show;
	public GameObject sparkles;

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

		if(ind >= 4) { 
			show_stuff(true);
			GetComponent<Animation>().Play("Take 001");
            // Thresholds below are in clip time, so at 1.5× speed 18 clip seconds pass after 12
            // real seconds.
            GetComponent<Animation>()["Take 001"].speed = 1.5f;
			GameObject.Find("core").GetComponent<arrow_control>().activate_arrow_index(5);
		}
	}

	void Update(){
		// Looks up the flower by its hierarchy path on every frame past 18 and calls
		// start_animation each of those frames.
		if(GetComponent<Animation>()["Take 001"].time > 18){
			GameObject flower_obj = GameObject.Find("ImageTargetCard_dande6/Flower");
			flower_animation flower_anim_script = flower_obj.GetComponent<flower_animation>();
			flower_anim_script.start_animation();
		}
		// Both checks run every frame: emission is on between clip times 3 and 10; past 10 the
		// later check turns it off again.
		if(GetComponent<Animation>()["Take 001"].time > 3){
			sparkles.GetComponent<ParticleSystem>().enableEmission = true;
		}
		if(GetComponent<Animation>()["Take 001"].time > 10){
			sparkles.GetComponent<ParticleSystem>().enableEmission = false;
		}
	}

	private void show_stuff(bool flag){
		for(int i=0; i < to_show.Length; i++){
			to_show[i].SetActive(flag);
		}
	}
}

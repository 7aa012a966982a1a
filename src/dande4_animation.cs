/*
 * Plays the fourth card's clip only when arrow_control on "core" is at index 3 or more, then
 * advances the arrow to 4. Update shows leaf1 after 4 s and leaf2 after 7 s of clip time.
 */
using UnityEngine;

public class dande4_animation : MonoBehaviour {
	public GameObject[] to_show;
	public GameObject leaf1;
	public GameObject leaf2;

	// Use this for initialization
	void Start () {
		reset_animation();
	}
	
	public void reset_animation(){
		show_stuff(false);
		leaf1.SetActive(false);
		leaf2.SetActive(false);
		GetComponent<Animation>().Stop();
	}

	public void start_animation(){
		int ind = GameObject.Find("core").GetComponent<arrow_control>().curr_index;

		// The leaves are hidden again right after Play, so a replay shows them growing in at 4 s
		// and 7 s once more.
		if(ind >= 3) { 
			show_stuff(true);
			GetComponent<Animation>().Play("Take 001");
			leaf1.SetActive(false);
			leaf2.SetActive(false);
			GameObject.Find("core").GetComponent<arrow_control>().activate_arrow_index(4);
		}
	}

	void Update(){
		// These thresholds only switch the leaves on; reset_animation is the only place that hides
		// them.
		if(GetComponent<Animation>()["Take 001"].time > 4){
			leaf1.SetActive(true);
		}
		if(GetComponent<Animation>()["Take 001"].time > 7){
			leaf2.SetActive(true);
		}
	}

	private void show_stuff(bool flag){
		for(int i=0; i < to_show.Length; i++){
			to_show[i].SetActive(flag);
		}
	}
}

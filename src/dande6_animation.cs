/*
 * Plays the sixth card's clip at 1.5× speed once arrow_control on "core" is at index 5 or more,
 * and does not advance the arrow. While the clip plays between clip times 6 and 7, it enables the
 * animate_frames component on dande1_surface and hides the butterfly.
 */
using UnityEngine;

public class dande6_animation : MonoBehaviour {
	
	public GameObject[] to_show;
	public GameObject butterfly;
	public GameObject dande1_surface;
	/// <summary>
	/// Cached by reset_animation, so start_animation and Update rely on Start having run first.
	/// </summary>
	private animate_frames af;

	// Use this for initialization
	void Start () {
		reset_animation();
	}
	
	public void reset_animation(){
		show_stuff(false);
		af = dande1_surface.GetComponent<animate_frames>();
		af.enabled = false;
		af.animating_flag = false;
		GetComponent<Animation>().Stop();
	}

	public void start_animation(){
		int ind = GameObject.Find("core").GetComponent<arrow_control>().curr_index;

		if(ind >= 5) { 
			if(butterfly != null) {
				butterfly.SetActive(true);
			}
			// animate_frames is switched off at start so it only begins inside the 6–7 s window in
			// Update.
			af.enabled = false;
			af.animating_flag = false;
			show_stuff(true);
			GetComponent<Animation>().Play("Take 001");
            GetComponent<Animation>()["Take 001"].speed = 1.5f;
		}
	}

	void Update(){
        if(GetComponent<Animation>().isPlaying){
			// A window rather than a threshold. At 1.5× speed it covers about 4 to 4.67 real
			// seconds, and the values it sets persist after the window ends.
			if(GetComponent<Animation>()["Take 001"].time > 6 && GetComponent<Animation>()["Take 001"].time < 7){
                af.enabled = true;
				af.animating_flag = true;
				if(butterfly != null){
	                butterfly.SetActive(false);
				}
	        }

        }

	}

	private void show_stuff(bool flag){
		for(int i=0; i < to_show.Length; i++){
			to_show[i].SetActive(flag);
		}
	}
}

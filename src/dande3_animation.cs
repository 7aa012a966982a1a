/*
 * All motion runs in FixedUpdate, so steps are tied to the physics rate. Nothing moves until
 * play_flag is set. After that, cata walks until it comes within 0.2 local units of the spot, and
 * then the ants walk and push the cocoon.
 */
using UnityEngine;

/// <summary>
/// Once start_animation is called, walks cata toward cocoon_forming_spot, then swaps it for the
/// cocoon and moves the ants along.
/// </summary>
public class dande3_animation : MonoBehaviour {

	public GameObject cata;
	public GameObject cocoon;
	public GameObject[] ants;
	public GameObject cocoon_forming_spot;

	/// <summary>
	/// Public, so start_animation or the inspector can set it; nothing here clears it.
	/// </summary>
	public bool play_flag;

	private bool drop_flag;
	
	public void start_animation(){
		play_flag = true;
	}

	// Use this for initialization
	void Start () {
		// Walking starts at load even before play_flag is set, so cata is animated in place until
		// the sequence begins.
		cata.GetComponent<Animation>().Play("Walking");
		cocoon.SetActive(false);
	}

	void FixedUpdate () {

		Debug.Log("doh lolol " + cata.transform.localPosition + " " + cata.transform.forward);
		if(!play_flag) return;
		// Compares localPositions, which only gives a true distance when both objects share a
		// parent. Cata stays at its spot after SetActive(false), so this branch keeps running on
		// later steps.
		if(Vector3.Distance(cata.transform.localPosition, cocoon_forming_spot.transform.localPosition) < 0.2){
			cata.SetActive(false);
			cocoon.SetActive(true);
			// Translate relative to cata's parent moves along that parent's x axis: with a 0.02 s
			// step, 0.15 × 0.02 = 0.003 units per step.
			ants[0].transform.Translate(new Vector3(1, 0, 0) * Time.deltaTime * 0.15f  , cata.transform.parent.transform);
			ants[1].transform.Translate(new Vector3(1, 0, 0) * Time.deltaTime * 0.15f  , cata.transform.parent.transform);
			// The cocoon moves only once ant 0 gets within 0.21 of it, so the ant appears to reach
			// it and then push it along.
			if(Vector3.Distance(ants[0].transform.localPosition, cocoon.transform.localPosition) < 0.21f){
				cocoon.transform.Translate(new Vector3(1, 0, 0) * Time.deltaTime * 0.15f  , cata.transform.parent.transform);
			}
		}
		else{
			// The (1, 0, -1) direction moves cata 0.15 units per second on both the parent's x and
			// z axes.
			cata.transform.Translate(new Vector3(1, 0, -1) * Time.deltaTime * 0.15f  , cata.transform.parent.transform);
			// Replays Walking whenever the clip has ended, so the walk cycle continues for the
			// whole approach.
			if(!(cata.GetComponent<Animation>().isPlaying)){ 
				cata.GetComponent<Animation>().Play("Walking");
			}
		}
	}
}

/*
 * Plays a painting's "Take 001" clip with its extra objects shown, and advances the arrows to
 * stage 1. Update hides the Capsule001 child once the clip passes 2.8 seconds, and reset rewinds,
 * hides and stops.
 */
using UnityEngine;

public class dande1_animation : MonoBehaviour {
	public GameObject[] to_show;
	// Use this for initialization
	void Start () 
	{
		reset_animation();
	}
	
	public void reset_animation()
	{
		GetComponent<Animation>()["Take 001"].time = 0;
		show_stuff(false);
		GetComponent<Animation>().Stop();
	}
	
	public void start_animation()
	{
		show_stuff(true);
		GetComponent<Animation>().Play("Take 001");
		GameObject.Find("core").GetComponent<arrow_control>().activate_arrow_index(1);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GetComponent<Animation>()["Take 001"].time > 2.8)
		{
			transform.Find("Capsule001").gameObject.SetActive(false);
		}

	}
	
	void show_stuff(bool flag)
	{
		for(int i=0; i<to_show.Length; ++i)
		{
			to_show[i].SetActive(flag);
		}
	}
}

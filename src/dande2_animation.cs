/*
 * Shows extra objects and plays "Take 001" only once the arrow sequence has reached stage 1, then
 * advances it to stage 2. reset hides the objects and stops the clip.
 */
using UnityEngine;

public class dande2_animation : MonoBehaviour {
	public GameObject[] to_show;
	// Use this for initialization
	void Start () 
	{
		reset_animation();
	}
	
	public void reset_animation()
	{
		show_stuff(false);
		GetComponent<Animation>().Stop();
	}
	
	public void start_animation()
	{
		int curr_index = GameObject.Find("core").GetComponent<arrow_control>().curr_index;

		// Until dande1 starts, curr_index is 0 and this call does nothing.
		if(curr_index >= 1)
		{
			show_stuff(true);
			GetComponent<Animation>().Play("Take 001");
			GameObject.Find("core").GetComponent<arrow_control>().activate_arrow_index(2);
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void show_stuff(bool flag)
	{
		for(int i=0; i<to_show.Length; ++i)
		{
			to_show[i].SetActive(flag);
		}
	}
}

/*
 * Steps the renderer's shared material through materials every frame_interval seconds while
 * animating_flag is set. At the last frame it either wraps back to the start or clears the flag
 * and loads dandelion_scene, as IsOldButterflyVersion decides.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

[RequireComponent(typeof (Renderer))]
public class animate_frames : MonoBehaviour
{
	// delay
	public static float frame_interval = 0.4f;

	public bool IsOldButterflyVersion = false;
	private static Singleton<MonoBehaviour> my_singleton;
	public Material[] materials;
	private int index_now;
	public bool animating_flag;

	private float delay_thresh;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (delay_threshold(Time.deltaTime)) 
		{
			update_index_now();
			if (GetComponent<Renderer>() != null)
				GetComponent<Renderer>().sharedMaterial = materials[index_now];
		}
	}

	bool delay_threshold(float delta_time)
	{
		delay_thresh += delta_time;
		bool ret = delay_thresh > frame_interval;
		// Subtracting instead of zeroing keeps the overshoot: frame times of 0.25 and 0.25 add up
		// to 0.5, the check passes, and 0.1 carries over.
		if(ret) delay_thresh -= frame_interval;
		
		return ret;
	}

	void update_index_now()
	{
		int num_frames = materials.Length;
		
		if(animating_flag)
		{
			int index_next = index_now + 1;
			// With three materials the index runs 0, 1, 2 and then returns to 0. In the
			// non-looping mode it also stops there.
			if(index_next == num_frames)
			{
				if(IsOldButterflyVersion == true)
				{
					index_next = 0;
				}
				else
				{
					index_next = 0;
					animating_flag = false;
					Application.LoadLevel("dandelion_scene");
				}
			}
			
			Debug.Log ("animate index_next index_now " + index_next + " " + MainGame.index_now + " " + MainGame.forward_flag);
			index_now = index_next;
		}

	}
	
	static void wait_n_sec() 
	{
		my_singleton.StartCoroutine(real_wait());
	}

	static System.Collections.IEnumerator real_wait() 
	{
		yield return new WaitForSeconds(3.0f);
	}




}

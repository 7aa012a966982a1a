/*
 * Turns an arrow from start_pos toward end_pos every frame. While animate_flag is set, it slides
 * the arrow along that path over 1.5 seconds, then snaps it back to the start and repeats. When
 * the flag is off, all child renderers are hidden.
 */
using UnityEngine;

public class arrow_animate : MonoBehaviour
{
	public GameObject start_pos;
	public GameObject end_pos;
	
	public bool animate_flag;
	
	public Vector3 dir;
	
	float elapsed;
	// Use this for initialization
	void Start ()
	{
		update_dir();
		elapsed = 0;
	}
	
	void update_dir ()
		{
		dir = end_pos.transform.position - start_pos.transform.position;
		dir.Normalize ();
		}
	
	public void set_end_pos (GameObject new_pos)
	{
		end_pos = new_pos;
		// The dir set here is replaced by update_dir on the next Update.
		dir = new_pos.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update ()
	{
		update_dir();
		transform.rotation = Quaternion.LookRotation(dir);

	
		if (animate_flag == true) 
			{
			// An arrow switched back on shows again.
			foreach (Renderer r in GetComponentsInChildren<Renderer> (true)) {
				r.enabled = true;
			}
			elapsed += Time.deltaTime;
			transform.position = Vector3.Lerp (start_pos.transform.position, end_pos.transform.position, elapsed / 1.5f);
			
			// Lerp clamps its factor at 1, so after 1.5 seconds the arrow sits on end_pos and this
			// check sends it back to the start.
			if (dest_reached ()) {
				transform.position = start_pos.transform.position;
				elapsed = 0;
			}
		} 
		else 
		{
			Renderer[] renderers = GetComponentsInChildren<Renderer> (true);
			foreach (Renderer r in renderers) {
				r.enabled = false;
			}
		}
	}


	bool dest_reached ()
	{
		float dist = Vector3.Distance (transform.position, end_pos.transform.position);
		return dist < 0.01f;
	}
}

using UnityEngine;

public class capcast : MonoBehaviour 
{
	public GameObject sphere1;
	public GameObject sphere2;
	public GameObject camera;
	public GameObject obj_to_chg;
		
	string debug_str = "huh";
	
	public LayerMask layer;
		
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Camera a_camera = camera.GetComponent<Camera>();

		// Get the vector the camera is looking at
		Vector3 dir = a_camera.transform.InverseTransformDirection(a_camera.transform.rotation * a_camera.transform.forward);

		// avg of the scaled sphere radius		
		float radius = (sphere1.transform.localScale.x + sphere2.transform.localScale.x) * 0.5f;

		// draw the ray
		Debug.DrawRay(sphere1.transform.position, dir, Color.red, 0.1f);

		// show a capsule, cast
		RaycastHit hit;
		// Sweeps a capsule spanning both spheres along the view direction; radius averages their x
		// scales, so 0.2 and 0.4 give 0.3. The flag is set on a hit and cleared otherwise, every
		// frame.
		if (Physics.CapsuleCast(sphere1.transform.position, sphere2.transform.position, radius, dir, out hit, Mathf.Infinity, layer))
		{
			debug_str = "true";
			obj_to_chg.GetComponent<SceneBehaviour>().animating_flag = true;
		}
		else
		{
			debug_str = "false";
			obj_to_chg.GetComponent<SceneBehaviour>().animating_flag = false;
		}
			
			
			
			
	}
}

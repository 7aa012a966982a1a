/*
 * Each frame, while animating_plane is visible, casts a ray from this object along the AR camera's
 * forward direction against the chosen layers. A hit sets the SceneBehaviour flag on obj_to_chg
 * and speeds the particle system up. A miss clears the flag and slows the particles. While the
 * plane is not visible nothing is changed, so the last hit or miss state persists.
 */
using UnityEngine;

public class sphere_cast : MonoBehaviour {
	public GameObject ar_cam;
	public GameObject obj_to_chg;
	public GameObject animating_plane;
	public LayerMask layer;
	public GameObject particle_system_parent;
	private float ps_play_time;
	private float ps_stop_time;

	// Use this for initialization
	void Start () {	
	}

	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		bool ray_hit = false;
		Camera camera = ar_cam.GetComponent<Camera>();
			
		Vector3 ray_direction = camera.transform.forward;
		// Drawn 1000 units long for the Scene view only; the real cast below has infinite length.
		Debug.DrawRay(transform.position, ray_direction * 1000, Color.red);
		Renderer renderer = animating_plane.GetComponent<Renderer>();
		// Ray from this object along the camera's forward direction, so hits follow where the
		// device points.
		Ray ray = new Ray(transform.position, ray_direction);
		// Renderer.isVisible is true when any camera renders the plane, not only the AR camera.
		if(renderer.isVisible){
			// Only colliders on layers in the mask count, at any distance.
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, layer  )){
				float object_distance_from_cam = hit.distance;
				obj_to_chg.GetComponent<SceneBehaviour>().animating_flag = true;
				if(particle_system_parent != null){
					ParticleSystem ps = particle_system_parent.GetComponent<ParticleSystem>();
					if(ps != null){
						// Hit values: start speed 0.5 and 50 particles per second, against 0.1 and
						// 10 on a miss.
						ps.startSpeed = 0.5f;
                        ps.emissionRate = 50;
					}
				}
				Debug.Log("Hit");
				ray_hit = true;
			}
			else {
				obj_to_chg.GetComponent<SceneBehaviour>().animating_flag = false;
				Debug.Log("Miss");
				if(particle_system_parent != null){
					ParticleSystem ps = particle_system_parent.GetComponent<ParticleSystem>();
					if(ps != null){
						ps.startSpeed = 0.1f;
                        ps.emissionRate = 10;
					}
				}
				ray_hit = false;
			}
		}
    }
}

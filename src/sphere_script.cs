/*
 * Start stores the sphere's offset from the camera, colours it by its Directions value and, for
 * the four horizontal directions, gives its Rigidbody a constant velocity. Update scrolls a
 * GUITexture down the screen and wraps it back to the top, and records the peak absolute
 * accelerometer reading on each axis. OnBecameInvisible puts the sphere back at the camera's
 * position plus the stored offset.
 */
using UnityEngine;

public class sphere_script : MonoBehaviour {

	public enum Directions {UP, DOWN, LEFT, RIGHT, FORWARD, BACK};
	public Directions dir;
		
	public GameObject camera;
	
	Vector3 up_vect = Vector3.up;
	Vector3 down_vect = Vector3.down;
	float vel_mag = 1f;
		
	/// <summary>
	/// World-space offset from the camera taken in Start; restored whenever the sphere leaves every
	/// camera's view.
	/// </summary>
	Vector3 origin;
	
	/// <summary>
	/// Viewport height of the moving texture: 1 is the top of the screen and 0 the bottom.
	/// </summary>
	public float gui_pos_y = 1.0f;
	
	public GUITexture moving_texture;
	public float speed = 0.25f;
	
	/// <summary>
	/// Running maxima that only grow; they are never reset.
	/// </summary>
	float xmax, ymax, zmax;

	void Start () {
		origin = transform.position - camera.transform.position;
		
		switch(dir){
		case Directions.UP:
			// sharedMaterial changes the material asset itself, so every renderer using it takes
			// the last colour set.
			GetComponent<Renderer>().sharedMaterial.color = Color.red;
			break;
		case Directions.DOWN:
			GetComponent<Renderer>().sharedMaterial.color = Color.green;
			break;
		case Directions.LEFT:
			// TransformDirection uses the rotation at Start, so the velocity is fixed in world
			// space from then on; UP and DOWN get a colour but no velocity.
			GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.left) * vel_mag;
			GetComponent<Renderer>().sharedMaterial.color = Color.blue;			
			break;
		case Directions.RIGHT:
			GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.right) * vel_mag;
			GetComponent<Renderer>().sharedMaterial.color = Color.magenta;
			break;
		case Directions.FORWARD:
			GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.forward) * vel_mag;
			GetComponent<Renderer>().sharedMaterial.color = Color.cyan;
			break;
		case Directions.BACK:
			GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.back) * vel_mag;
			GetComponent<Renderer>().sharedMaterial.color = Color.yellow;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// With speed 0.25 the texture falls a quarter of the screen per second, so one sweep from
		// top to bottom takes 4 s.
		float dy = -1f * speed * Time.deltaTime;
		float x = moving_texture.transform.position.x;
		gui_pos_y += dy;
		
		// Wraps straight to 1 instead of carrying the overshoot below 0.
		if(gui_pos_y < 0){
			gui_pos_y = 1;
		}
		
		float z = moving_texture.transform.position.z;
		moving_texture.transform.position = new Vector3(x, gui_pos_y, z);
		
		float pos_z = transform.position.z;
		
		Vector2 gui_pixel_pos = new Vector2(moving_texture.transform.position.x * Screen.width,
			moving_texture.transform.position.y * Screen.height);
		
		// Absolute values, so a reading of −0.8 raises the x peak to 0.8.
		xmax = Mathf.Max(Mathf.Abs(Input.acceleration.x), xmax);
		ymax = Mathf.Max(Mathf.Abs(Input.acceleration.y), ymax);
		zmax = Mathf.Max(Mathf.Abs(Input.acceleration.z), zmax);
	}
	
	void OnBecameVisible(){
		
	}
	
	void OnBecameInvisible(){
		// Uses the camera's current position, so the sphere reappears in the same place relative
		// to the camera even after the camera has moved.
		transform.position = camera.transform.position + origin;
	}
}

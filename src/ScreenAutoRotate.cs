/*
 * Forces portrait at wake, then compares Screen.orientation with its last value every frame and
 * raises a static event when it changes. This object's own handler arms a 10-frame counter, and
 * during those frames the cloud is moved back to a stored viewport point near the top edge.
 */
using UnityEngine;

public class ScreenAutoRotate : MonoBehaviour
{
	public static event System.EventHandler OrientationChanged;
	public GameObject cloud;

	ScreenOrientation prev_orient;
	Vector3 cloud_viewport_pos;

	void Awake ()
	{
		Screen.orientation = ScreenOrientation.Portrait;
		cloud_viewport_pos = Camera.main.WorldToViewportPoint (cloud.transform.position);
		cloud_viewport_pos.y = 0.95f; // from top edge 
		prev_orient = Screen.orientation;
		Debug.Log ("auto rotate awake");
	}

	void Start ()
	{
		OrientationChanged += OnOrientationChange;
	}

	void OnDestroy ()
	{
		OrientationChanged -= OnOrientationChange;
	}

	int updateCounter;
	void Update ()
	{
		if (HasOrientationChanged() && OrientationChanged != null)
			OrientationChanged (this, System.EventArgs.Empty);

		if(updateCounter > 0)
		{
			updateCounter--;
			UpdateCloudPosition();
		}
	
	}

	bool HasOrientationChanged ()
	{
		// Storing the current value here means each change is reported only once.
		bool changed = prev_orient != Screen.orientation;
		prev_orient = Screen.orientation;
		return changed;
	}

	void UpdateCloudPosition ()
	{
		Vector3 newPos = Camera.main.ViewportToWorldPoint(cloud_viewport_pos);
		cloud.transform.position = newPos;
	}
	
	private void OnOrientationChange(object sender, System.EventArgs e)
	{
		updateCounter = 10; // delay update to allow transition to complete
	}

}

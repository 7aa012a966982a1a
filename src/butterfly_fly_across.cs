/*
 * Flies a butterfly, a child of the camera, across the view between two viewport x positions.
 * start_flying places it and turns the target viewport x into a local x limit, and Update moves it
 * along local x until that limit. After an orientation change the limit is recomputed from the
 * last target for 10 frames, because the same viewport x then maps to a different local x.
 */
using UnityEngine;

public class butterfly_fly_across : MonoBehaviour
{
	/// <summary>
	/// These are viewport x values, and the two outer ones lie just outside the visible 0 to 1
	/// range.
	/// </summary>
	public const float BeyondLeft = -0.19164f;
	public const float OffCentre = 0.5988057f;
	public const float BeyondRight = 1.19164f;

	private float lastEndx;
	private int orientationChangedCounter;
	private Vector3 right_vect;

	private float speed = 0.025f;
	public float xmax = BeyondRight;
	public bool flying;

	void Start ()
	{
		var camObject = transform.parent.gameObject;
		// A transform's right, expressed in its own space, is its local x axis, so the movement
		// below changes only localPosition.x.
		right_vect = camObject.transform.InverseTransformDirection(camObject.transform.right);

		ScreenAutoRotate.OrientationChanged += OnOrientationChanged;
	}

	void OnDestroy ()
	{
		ScreenAutoRotate.OrientationChanged -= OnOrientationChanged;
	}

	private void OnOrientationChanged(object sender, System.EventArgs e)
	{
		orientationChangedCounter = 10; // delay update to allow transition to complete
	}

	void Update ()
	{
		if (flying)
		{
			// The butterfly moves at 0.025 local units per second and stays put once x reaches
			// xmax.
			if (transform.localPosition.x < xmax) 
				transform.localPosition += right_vect * speed*Time.deltaTime;
			else 
			{
				// do nothing
			}
		}

		GetComponent<Animation>().Play();

		if (orientationChangedCounter > 0)
		{
			// A butterfly that is not flying is parked off screen to the left.
			if (!flying) hide_butterfly();
			xmax = GetXMax(lastEndx);
			orientationChangedCounter--;
		}
	}

	public void hide_butterfly ()
	{
		transform.position = GetWorldPosition(BeyondLeft);
		flying = false;
	}

	public void start_flying (float startx, float endx)
	{
		lastEndx = endx;
		xmax = GetXMax(endx);
		if (!flying) 
		{
			transform.position = GetWorldPosition (startx);
			flying = true;
			GetComponent<Animation>().Play();
		} 
		else 
		{
			//butterfly already flying
		}
	}

	/// <summary>
	/// Converts a viewport x to the parent's local x through a helper object, destroyed once read.
	/// </summary>
	private float GetXMax(float endx)
	{
		var newGameObject = new GameObject() {
			transform = { parent = transform.parent, position = GetWorldPosition(endx) } };

		float x = newGameObject.transform.localPosition.x;
		Destroy(newGameObject);
		return x;
	}

	private static Vector3 GetWorldPosition(float x)
	{
		// The point is centred vertically and sits 0.15 units in front of the camera.
		var v = new Vector3(x, 0.5f, 0.15f);
		return Camera.main.ViewportToWorldPoint(v);
	}
}

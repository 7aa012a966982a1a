/*
 * Keeps the Vuforia camera in continuous autofocus by requesting that mode at start and then again
 * about once per second of frame time.
 */
using UnityEngine;
using Vuforia; 

public class Autofocus : MonoBehaviour {

	private float elapsed = 0f;
	private float period = 1f; //1 second

	// Use this for initialization
	void Start () {
		bool focusModeSet = CameraDevice.Instance.SetFocusMode( CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO );
		if (!focusModeSet) {
			Debug.Log("Failed to set focus mode (unsupported mode).");
		}
	}

	// Called once per frame.
	void Update () {
		elapsed += Time.deltaTime;
		if (elapsed > period) {
			CameraDevice.Instance.SetFocusMode( CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO );
			// Subtracting the period keeps any overshoot, so the requests stay close to one per
			// second.
			elapsed -= period;
		}
	}


}

/*
 * Shows obj_to_chg's renderer once any acceleration axis has exceeded 2.5 in magnitude.
 */
using UnityEngine;

public class ShakeTrigger : MonoBehaviour {
	public GameObject obj_to_chg;
	private float xmax, ymax, zmax;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		// The peaks are only ever raised, so after one strong shake the renderer stays enabled.
		xmax = Mathf.Max(Mathf.Abs(Input.acceleration.x), xmax);
		ymax = Mathf.Max(Mathf.Abs(Input.acceleration.y), ymax);
		zmax = Mathf.Max(Mathf.Abs(Input.acceleration.z), zmax);

		if(xmax > 2.5 || ymax > 2.5 || zmax > 2.5)
		{
		obj_to_chg.GetComponent<Renderer>().enabled = true;
		}
		else
		{
		obj_to_chg.GetComponent<Renderer>().enabled = false;
		}
	}
}

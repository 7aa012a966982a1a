/*
 * Plays a Walking clip and moves the object back along its local z at 5 units per second until its
 * world x reaches -3.2, then plays Look_Up once.
 */
using UnityEngine;

public class Catapillar2Ani : MonoBehaviour {

    public bool walkingleft;
    public bool walkingright;
    public bool lookup;
    public Vector3 myPosition; 
	// Use this for initialization
	void Start () {
        walkingleft = true;
        walkingright = false;
        lookup = false;
	}
	
	// Update is called once per frame
	void Update () {
        myPosition = transform.position;
        if (walkingleft)
        {
            GetComponent<Animation>().Play("Walking");
        }
        if(GetComponent<Animation>()["Walking"].enabled)
        {
            if (walkingright)
            {
                transform.Translate(Vector3.forward * Time.deltaTime * 5.0f);
            }
            if(walkingleft)
            {
                transform.Translate(Vector3.back * Time.deltaTime * 5.0f);
            }
        }
        // myPosition is sampled before this frame's Translate, so the stop check sees last frame's
        // position. lookup is cleared right after Play, so Look_Up is started only once.
        if (myPosition.x >= -3.2f && walkingleft)
        {
            walkingleft = false;
            lookup = true;
        }
        if(lookup)
        {
            GetComponent<Animation>().Play("Look_Up");
            lookup = false;
        }
	}
}

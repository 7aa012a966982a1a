/*
 * Flies the object between randomly chosen waypoints with iTween. Each tween's completion calls
 * iTweenMoveObj again, so the hops chain on their own, while Update keeps the flap clip
 * cross-fading.
 */
using System;
using UnityEngine;

public class ButterflyBehaviour : MonoBehaviour
{
    public Transform[] PositionArray;
	// Use this for initialization
	void Start ()
    {
        iTweenMoveObj();
    }

    void Update()
    {
        GetComponent<Animation>().CrossFade("Take 001", 0.005f);
    }
	

    void iTweenMoveObj()
    {
        if (PositionArray.Length > 0)
        {
            // Random.value is scaled to 0..100 and then reduced modulo the array length. For
            // example, 0.57 gives 57, which picks index 1 when there are 4 targets. speedVal falls
            // in 0..9, so the speed ranges from 10.2 to 19.2.
            int positionIndex = (int)(UnityEngine.Random.value * 100) % PositionArray.Length;
            int speedVal = (int)(UnityEngine.Random.value * 100) % 10;
            Transform target = PositionArray[positionIndex];
            transform.LookAt(target);
            transform.Rotate(0, 180, 0);
            iTween.MoveTo(gameObject, iTween.Hash(
                    "looktime", 0.8,
                    "position", target,
                    "time", 0.08,
                    "delay", 0.5,
                    "speed", 10.2 + speedVal,
                    "oncompletetarget", gameObject,
                    "oncomplete", "iTweenMoveObj",
                "easetype", "linear"
               ));
        }
    }
}

/*
 * Drives a caterpillar, cocoon and ant scene through SceneNo stages. Throughout stage 1, the
 * cocoon and every ant in AntArray are forced hidden each frame while Cata1 runs its chain of
 * timed walk, pitch and spin legs, after which Cata1 is deactivated. Stage 102 reveals the cocoon,
 * sets timer to 3.9 s and hands over to stage 2 within the same frame. Stage 2 moves the first two
 * list entries forward, yaws them past a z mark and, after the countdown, keeps the cocoon at the
 * first ant's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dande3_old : MonoBehaviour {

    public GameObject Cata1;
    public GameObject Cata2;
    public GameObject Cocoon;
    public int SceneNo;

    public float timer;
    public float timer1;
    public float timer2;
    public float timer3;
    public float timer4;
    public float timer5;
    public float timer6;

    public List<GameObject> AntArray;

    public GameObject Ant1;
    public GameObject Ant2;

    public Vector3 AntStart;

	// Use this for initialization
	void Start () {
        SceneNo = 1;
        Cocoon.SetActive(false);

        timer = 2.0f;
        timer1 = 3.0f;
        timer2 = 2.0f;
        timer3 = 2.0f;
        timer4 = 1.0f;
        timer5 = 2.0f;
        timer6 = 3.0f;

        // Start adds Ant1 and Ant2 to whatever the serialized list already holds, so stage 2's
        // indexes 0 and 1 are only these two if the list began empty.
        AntArray.Add(Ant1);
        AntArray.Add(Ant2);
        foreach(GameObject Ant in AntArray)
        {
            Ant.SetActive(false);
        }

	}
	
	// Update is called once per frame
	void Update () {

        if(SceneNo == 1)
        {
            Cocoon.SetActive(false);
            // Stage 1 re-hides the cocoon and ants on every frame, so they stay hidden even if
            // something enables them before Cata1 finishes.
            foreach (GameObject Ant in AntArray)
            {
                Ant.SetActive(false);
            }
            if(timer >= 0.0f)
            {
                Cata1.GetComponent<Animation>().Play("Walking");
            }

            // The legs are gated in sequence: each needs the previous timer at or below zero and
            // its own still non-negative. The first leg moves at 0.15 per second and pitches at 45
            // degrees per second for 2 s, about 90 degrees.
            if(timer >= 0.0f && Cata1.GetComponent<Animation>()["Walking"].enabled)
            {
                Cata1.GetComponent<Animation>().Play("Walking");
                Cata1.transform.Translate(Vector3.forward * Time.deltaTime * 0.15f);
                timer -= Time.deltaTime;
                Cata1.transform.Rotate(Vector3.right * Time.deltaTime * 45);
            }


            if (timer <= 0.0f && timer1 >= 0.0f)
            {
                Cata1.GetComponent<Animation>().Play("Walking");
                timer1 -= Time.deltaTime;
                Cata1.transform.Translate(Vector3.forward * Time.deltaTime * 0.15f);
            }


                if (timer1 <= 0.0f && timer2 >= 0.0f)
                {
                    Cata1.GetComponent<Animation>().Play("Walking");
                    timer2 -= Time.deltaTime;
                    Cata1.transform.Translate(Vector3.forward * Time.deltaTime * 0.08f);
                    Cata1.transform.Rotate(Vector3.left * Time.deltaTime * 45f);
                }


                if (timer2 <= 0.0f && timer3 >= 0.0f)
                {
                    Cata1.GetComponent<Animation>().Play("Walking");
                    timer3 -= Time.deltaTime;
                    Cata1.transform.Translate(Vector3.forward * Time.deltaTime * 0.1f);
                    Cata1.transform.Rotate(Vector3.left * Time.deltaTime * 42.5f);
                }


                if (timer3 <= 0.0f && timer4 >= 0.0f)
                {
                    Cata1.GetComponent<Animation>().Play("Walking");
                    timer4 -= Time.deltaTime;
                    Cata1.transform.Translate(Vector3.forward * Time.deltaTime * 0.1f);
                }

                // The timer5 leg only counts down, giving a 2 s pause with no movement before the
                // spin.
                if(timer4 <= 0.0f && timer5 >= 0.0f)
                {
                    timer5 -= Time.deltaTime;   
                }


                if(timer5 <= 0.0f && timer6 >= 0.0f)
                {
                    // At 1440 degrees per second for 3 s, Cata1 makes about twelve turns about
                    // local z before it is hidden.
                    Cata1.transform.Rotate(Vector3.back * Time.deltaTime * 1440);
                    timer6 -= Time.deltaTime;
                }

                if(timer6 <= 0.0f)
                {
                    Cata1.SetActive(false);
                    SceneNo = 102;
                }
        }

        // This transition runs once, because it immediately switches to stage 2, and stage 2's
        // block below then executes in this same frame.
        if(SceneNo == 102)
        {
           Cocoon.SetActive(true);
           SceneNo = 2;
           timer = 3.9f;
        }


        if(SceneNo == 2)
        {
            Cata1.SetActive(false);
            AntArray[0].SetActive(true);
            AntArray[1].SetActive(true);

            timer -= Time.deltaTime;
            // After 3.9 s the cocoon is snapped to the first ant's world position on every frame,
            // so it travels with that ant.
            if(timer <= 0.0f)
            {
                Cocoon.transform.position = AntArray[0].transform.position;
            }
            AntArray[0].transform.Translate(Vector3.forward * Time.deltaTime * 0.1f);
            AntArray[1].transform.Translate(Vector3.forward * Time.deltaTime * 0.1f);
            // Each ant begins turning at 20 degrees per second once its local z reaches
            // -0.0904985, and it keeps turning while it stays beyond that mark.
            if (AntArray[1].transform.localPosition.z >= -0.0904985f)
            {
            AntArray[1].transform.Rotate(Vector3.down * Time.deltaTime * 20);
            }
            if (AntArray[0].transform.localPosition.z >= -0.0904985f)
            {
                AntArray[0].transform.Rotate(Vector3.down * Time.deltaTime * 20);
            }
        }
	}
}

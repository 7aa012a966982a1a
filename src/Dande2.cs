/*
 * Runs a two-caterpillar scene as a per-frame state machine keyed on SceneNo. Scene 1 walks Cata1
 * until its world x drops to 0.01, then it looks up. Scene 2 waits on timer. Scene 3 brings in
 * Cata2, walking and then pitching it. Scene 4 turns and walks Cata1 while Cata2 creeps. Scene 5
 * hides Cata2 and then Cata1 as their timers expire. The if blocks run in order, so a scene change
 * already applies to the later blocks in the same frame.
 */
using System.Linq;
using UnityEngine;
public class Dande2 : MonoBehaviour {

    public GameObject Cata1;
    public GameObject Cata2;
    public int SceneNo;

    public int speed;

    //Manage how long each move or motion.
    public float timer;

    public float timer1;

    public float timer2;

    public float timer3;


    public float timer4;


    public float timer5;

    //Cataplillar position.
    public Vector3 C1pos;
    public Vector3 C2pos;
	// Use this for initialization
	void Start () {
        SceneNo = 1;
        Cata2.SetActive(false);

        //Firt movment from screen to bottom.
        timer = 2.0f;

        //Midle.
        timer1 = 2.5f;
       
        //Top.
        timer2 = 2.0f;

        //Go in tunel.
        timer3 = 4.0f;

        //When tunnel first cata nees to move to front of screen first.
        timer4 = 2.0f;

        //Fade out
        timer5 = 6.5f;

        speed = 1;
	}
	
	// Update is called once per frame
	void Update () {

        // Positions are read before this frame's moves, so the x check below uses the previous
        // frame's result.
        C1pos = Cata1.transform.position;
        C2pos = Cata2.transform.position;

        //First movement from right of screen to bottom.
        if(SceneNo == 1)
        {
            Cata1.GetComponent<Animation>().Play("Walking");
            Cata1.transform.Translate(Vector3.forward * Time.deltaTime * 0.15f);
            Cata2.SetActive(false);
        }

        if(SceneNo == 1 && C1pos.x <= 0.01f)
        {
            Cata1.GetComponent<Animation>().Play("Look_Up");
            SceneNo = 2;


        }

        if(SceneNo == 2)
        {
           Cata2.SetActive(false);
           timer -= Time.deltaTime;
        }

        if(SceneNo == 2 && timer <= 0.0f)
        {
            SceneNo = 3;
        }

        
        if(SceneNo == 3)
        {
           Cata2.SetActive(true);
           Cata2.GetComponent<Animation>().Play("Walking");
           Cata2.transform.Translate(Vector3.forward * Time.deltaTime * 0.12f);

           // Cata2 walks straight for timer1 (2.5 s). It then rotates about local -x at 40 degrees
           // per second for timer2 (2 s), about 80 degrees in all, before scene 4 starts.
           if (timer1 >= 0.0f)
           {
               timer1 -= Time.deltaTime;
           }

           if (timer1 <= 0.0f && timer2 >= 0.0f)
           {
               Cata2.transform.Rotate(Vector3.left * Time.deltaTime * 40.0f);
               timer2 -= Time.deltaTime;
           }


           if(timer2 <= 0.0f)
           {
               SceneNo = 4;   
           }
        }

        if(SceneNo == 4)
        {
           
            Cata2.transform.Translate(Vector3.forward * Time.deltaTime * 0.02f);

            Cata1.transform.Translate(Vector3.forward * Time.deltaTime * 0.06f);

            // timer3 stays positive for about 4 s, so Cata1 yaws roughly 45 * 4 = 180 degrees
            // while walking.
            if (timer3 >= 0.0f)
            {
              Cata1.transform.Rotate(Vector3.up * Time.deltaTime * 45);              
            }
            Cata1.GetComponent<Animation>().Play("Walking");
            timer3 -= Time.deltaTime;


            if (timer3 <= 0.0f)
            {
                SceneNo = 5;
            }
        }

        if (SceneNo == 5)
        {

            Cata2.transform.Translate(Vector3.forward * Time.deltaTime * 0.02f);

            Cata1.transform.Translate(Vector3.forward * Time.deltaTime * 0.08f);

            if (timer4 >= 0.0f)
            {
                timer4 -= Time.deltaTime;
            }

            if (timer5 >= 0.0f)
            {
                timer5 -= Time.deltaTime;
            }

            // Cata2 is hidden 2 s into scene 5 and Cata1 after 6.5 s. SetActive(false) keeps being
            // called every frame after that.
            if (timer4 <= 0.0f)
            {
                Cata2.SetActive(false);
            }

            if (timer5 <= 0.0f)
            {
                Cata1.SetActive(false);
            }
            
        }

	}
}

/*
 * Plays a sleep, wake and walk routine once start_animation sets play_flag, after which Update
 * calls run_animation every frame. The object sleeps for timer (5 s), plays Wake_up, then walks
 * forward while timer2 (3 s) counts down. After that it tilts for timer3 and is hidden when timer4
 * (11 s, counted from the end of timer2) runs out.
 */
using UnityEngine;


public class PlayAnimation : MonoBehaviour {
    public string animation_to_play;

    public bool sleep;

    public bool wakeup;

    public bool run;

    public bool walking;

    public float walk1;

    public float timer;

    public float timer2;

    public float timer3;

    public float timer4;

    public Vector3 myPosition; 

    bool play_flag;

    void Start () {
        run = true;
        sleep = true;
        wakeup = false;
        walking = false;
        //The timer of the animation.
        timer = 5.0f;

        timer2 = 3.0f;

        timer3 = 4.0f;

        timer4 = 11.0f;
	}
	
	public void start_animation()
    {
        play_flag = true;
    }

    private void stop_and_reset()
    {

    }

    void run_animation()
    {
        myPosition = transform.position;

        if(sleep)
        {
            GetComponent<Animation>().Play("Sleeping");
        }

        if(timer > 0.0f)
        {
            timer -= Time.deltaTime;
        }
        if(timer <= 0.0f && sleep)
        {
            wakeup = true;
            sleep = false;
        }
       
        if(wakeup)
        {
            GetComponent<Animation>().Play("Wake_up");
            wakeup = false;
            walking = true;
        }

        // Walking starts only once the Wake_up state is no longer enabled, so Wake_up is not cut
        // short.
        if(walking && !GetComponent<Animation>()["Wake_up"].enabled)
        {
            GetComponent<Animation>().Play("Walking");
            
        }

        if(GetComponent<Animation>()["Walking"].enabled)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * 0.1f);
            if (timer2 >= 0.0f)
            {
                timer2 -= Time.deltaTime;
                //Walk slowly away
            }

        }
        
        if(timer2 <= 0.0f)
        {
           
            timer4 -= Time.deltaTime;
            if (timer3 >= 0.0f)
            {
                // The object rotates about local -x at 7 degrees per second for timer3's 4 s,
                // about 28 degrees, while it keeps walking.
                transform.Rotate(Vector3.left * Time.deltaTime * 7);
                timer3 -= Time.deltaTime;
            }

        }

        // The object is hidden about 5 s of sleep, plus the Wake_up clip, plus 3 s of walking,
        // plus 11 s after start_animation.
        if(timer4 <= 0.0f)
        {
            gameObject.SetActive(false);
        }
    }

    void Update () {
        if(play_flag)
        {
            run_animation();
        }
        
	}
}

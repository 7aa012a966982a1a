using System.Linq;
using UnityEngine;

public class FrameAnimate : MonoBehaviour
{

    #region public var

    //The frame interval of the animation.
    public float frame_interval = 1.0f;

    //Set the order of animation.
    public bool forward_flag = true;

    //Let the animation loops automatically.
    public bool loop = false;

    //Let the animation start automatically.
    public bool auto_start = false;

    //All materials of the animation.
    public Material[] materials;

    public GameObject Panel_Front;

    #endregion public var

    #region private var

    //The index of current animation.
    int index_now = 0;

    //The time of the interval.
    float delay_thresh = 0.0f;

    //To switch the animation on and off.
    private bool animating_flag = false;

    #endregion private var

    // Use this for initialization
    void Start()
    {
        if (auto_start)
            set_animation_state(true);
        // Starting at -1 makes the first forward step show materials[0], and the index check in
        // Update skips assignment until then.
        if (forward_flag)
            index_now = -1;
    }

    /// <summary>
    /// Reset the index of the animation.
    /// </summary>
    public void reset_state()
    {
        // As in Start, forward playback resumes at materials[0], because the next step
        // increments first.
        index_now = forward_flag ? -1 : 0;
    }

    // Update is called once per frame
    void Update()
    {

        // Time keeps accumulating while animation is stopped. Only the index stops changing.
        if (delay_threshold(Time.deltaTime))
        {
            update_index_now();
            if (index_now >= 0)
                Panel_Front.GetComponent<Renderer>().sharedMaterial = materials[index_now];
        }
    }


    //Count the time of interval and decide whether to switch.
    bool delay_threshold(float delta_time)
    {
        //Count the time.
        delay_thresh += delta_time;

        // At most one frame advances per call. For example, with an interval of 1.0 an accumulated
        // 1.02 switches frames and keeps 0.02.
        bool ret = delay_thresh > frame_interval;
        if (ret)
        {
            delay_thresh -= frame_interval;
        }

        return ret;

    }

    /// <summary>
    /// Change the animation state. true for play and false for stop.
    /// </summary>
    /// <param name="state">State.</param>
    public void set_animation_state(bool state)
    {
        //Stop the animation or to shift to the next one.
        animating_flag = state;
    }

    //Update the index of current animation.
    void update_index_now()
    {
        if (animating_flag)
        {
            if (forward_flag)
            {
                //If the index is larger than the length, cycle from 0.
                index_now = (index_now + 1) % (materials.Length);

                Debug.Log(index_now);

                // A non-looping forward run stops on the last material. With four materials it
                // shows 0, 1, 2, 3 and then halts.
                if (!loop && index_now == materials.Length - 1)
                    animating_flag = false;
            }
            else
            {
                //If the index is less than 0, cycle from last index.
                index_now = (index_now - 1 + materials.Length) % (materials.Length);

                Debug.Log(index_now);

                // A non-looping backward run stops once it reaches materials[0].
                if (!loop && index_now == 0)
                    animating_flag = false;
            }
        }
    }
}

/*
 * Drives a panel's frame-by-frame animation by picking entries from materials. Update adds up
 * frame time and, once per frame_interval, lets update_index_now step the frame index forward
 * while animating_flag and MainGame.forward_flag are set. The frame only reaches Panel_Front when
 * IsOldButterflyVersion is on. iTweenMood_FrameSwitch is a separate path that chains iTween fades,
 * passing its frame range to itself through a Hashtable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneBehaviour : MonoBehaviour
{
    public bool IsOldButterflyVersion;
    public GameObject Panel_Front;
    public GameObject Panel_Back;
    /// <summary>
    /// Start and MoodUpdate always set both fields together.
    /// </summary>
    moodState enCurrentMood = 0,eNewMood= 0;

    // A static reference to the script instance 
    static Singleton<MonoBehaviour> my_singleton;

    // The image of the butterfly - it is an array, where each one refers to the animation Material that heps animate it
    public Material[] materials;

    //将被用于检索的动画图片的号码。它始终是从零开始，逐渐增长，但是不大于数目这种类型的动画帧
    int index_now = 0;
    public GameObject butterfly;

    /// <summary>
    /// Called when a forward step lands on the last frame, but only if butterfly is assigned; its
    /// bool result is ignored.
    /// </summary>
    public System.Func<bool> on_last_frame;

    //周期是否重复
    public bool loop = false;
    //flag to determin whether or not we are animating.
    public bool animating_flag = false;

    // The animation speed - how many seconds elapse until the butterfly flips its wings
    //控制蝴蝶翅膀动画变量
    public float frame_interval = 1.0f;
    /// <summary>
    /// Leftover time carried between frames so that the step rate does not drift.
    /// </summary>
    float delay_thresh = 0;

    // Use this for initialization
    void Start()
    {
        enCurrentMood = eNewMood = moodState.nertual;
        if (!IsOldButterflyVersion)
            Debug.Log("is my singleton null? " + (my_singleton == null));
    }

    /// <summary>
    /// Leaves animating_flag alone, so a running animation restarts from frame 0.
    /// </summary>
    public void reset_state()
    {
        index_now = 0;
    }
    public moodState GetCurrentMood() { return enCurrentMood; }
    // Sent by MainGame when a touched trigger changes this painting's mood.
    void MoodUpdate(moodState newMood) { enCurrentMood = eNewMood = newMood; }
    /// <summary>
    /// Returns at once; the three-second wait inside real_wait does not hold up the caller.
    /// </summary>
    static void wait_n_sec()
    {
        my_singleton.StartCoroutine(real_wait());
    }
    static IEnumerator real_wait()
    {
        yield return new WaitForSeconds(3);
    }
    // Update is called once per frame
    void Update()
    {
        if (delay_threshold(Time.deltaTime))
        {
            update_index_now();
            if (IsOldButterflyVersion)
                Panel_Front.GetComponent<Renderer>().sharedMaterial = materials[index_now];
        }
        else
        {
            if (IsOldButterflyVersion)
            {
            }

        }
    }

    /// <summary>
    /// Example with frame_interval 1.0 and steps of 0.6: the first call totals 0.6 and fails. The
    /// second totals 1.2, passes and keeps 0.2. A total exactly equal to the interval does not
    /// pass.
    /// </summary>
    bool delay_threshold(float delta_time)
    {
        delay_thresh += delta_time;
        bool pass = delay_thresh > frame_interval;
        if (pass) delay_thresh -= frame_interval;
        return pass;
    }

    public void start_animating()
    {
    }
    /// <summary>
    /// With 4 materials, index 2 moves to 3, and 3 + 1 == 4 marks the last frame. At that point a
    /// non-looping animation stops and on_last_frame runs. A looping one wraps to 0 on the next
    /// step. materials must not be empty, or the modulo divides by zero.
    /// </summary>
    void update_index_now()
    {
        int frame_count = materials.Length;
        if (animating_flag)//这个判断是有蝶动画时候fram循环
        {
            // Left unchanged when not going forward, so the frame holds.
            int index_next = index_now;//动画的下一帧图片号码,不是正向时停在当前帧
            //正向循环
            if (MainGame.forward_flag)
            {
                index_next = (index_now + 1) % frame_count;//相邻下一帧图片号码,循环动画在最后一帧之后从第0个放起
                if (index_next + 1 == frame_count)//如果到了结尾
                {
                    if (!loop)
                        animating_flag = false;//不循环动画结束
                    if (butterfly != null)
                    {
                        if (on_last_frame != null)
                            on_last_frame();//若蝴蝶状态机已赋值，则调用状态基础方法动画，若没赋值，就没有蝴蝶动画
                    }
                }
            }
            if (IsOldButterflyVersion)
                Debug.Log("animate index_next index_now " + index_next + " " + MainGame.index_now + " " + MainGame.forward_flag);

            index_now = index_next;


        }
        return;

    }

    /// <summary>
    /// Each call puts frame n on the front panel and n + 1 on the back, then fades the front in and
    /// calls itself with n + 1. With start 0, mid 2 and end 4 it shows 0, 1, 2 and 3. At 4 it goes
    /// back to the 0/1 pair and, if looping, carries on from 2. indexEnd may be at most
    /// materials.Length - 1.
    /// </summary>
    void iTweenMood_FrameSwitch(object vals)
    {
        Hashtable tempHash =(Hashtable)vals;
        // The casts unbox, so the values must be stored as boxed int and bool.
        int indexStart = (int)tempHash["IndexStart"];
        int indexMid = (int)tempHash["IndexMid"];
        int indexEnd = (int)tempHash["IndexEnd"];
        int indexNow = (int)tempHash["nIndexNow"];
        bool isLoop = (bool)tempHash["isLoop"];
        if(indexNow >= indexEnd)
        {
            Panel_Front.GetComponent<Renderer>().sharedMaterial = materials[indexStart];
            Panel_Front.GetComponent<Renderer>().sharedMaterial.color =new Color(1,1,1,1);
            Panel_Back.GetComponent<Renderer>().sharedMaterial = materials[indexStart+1];
            Panel_Back.GetComponent<Renderer>().sharedMaterial.color = new Color(1, 1, 1, 1);
            if (isLoop)
            {
                Hashtable tempVal = new Hashtable();
                tempVal.Add("IndexStart", indexStart);
                tempVal.Add("IndexMid", indexMid);
                tempVal.Add("IndexEnd", indexEnd);
                tempVal.Add("nIndexNow", indexMid);
                tempVal.Add("isLoop", isLoop);
                iTween.FadeTo(Panel_Front, iTween.Hash("alpha", 1, "time", frame_interval, "delay", 0, "oncomplete", "iTweenMood_FrameSwitch", "oncompletetarget", gameObject, "oncompleteparams", tempVal));
            }
            return;
        }
        Panel_Front.GetComponent<Renderer>().sharedMaterial = materials[indexNow];
        Panel_Front.GetComponent<Renderer>().sharedMaterial.color = new Color(1, 1, 1, 1);
        Panel_Back.GetComponent<Renderer>().sharedMaterial = materials[indexNow + 1];
        Panel_Back.GetComponent<Renderer>().sharedMaterial.color = new Color(1, 1, 1, 1);
        Hashtable iTweenArgmentHash = new Hashtable();
        iTweenArgmentHash.Add("IndexStart", indexStart);
        iTweenArgmentHash.Add("IndexMid", indexMid);
        iTweenArgmentHash.Add("IndexEnd", indexEnd);
        iTweenArgmentHash.Add("nIndexNow", indexNow + 1);
        iTweenArgmentHash.Add("isLoop", isLoop);
        iTween.FadeFrom(Panel_Front, iTween.Hash("alpha", 0, "time", frame_interval, "delay", 0, "oncomplete", "iTweenMood_FrameSwitch", "oncompletetarget", gameObject, "oncompleteparams", iTweenArgmentHash));
    }
}

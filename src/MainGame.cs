/*
 * Drives an augmented-reality card game built on Vuforia image targets and touch input. Start sets
 * the camera to continuous autofocus, resets the mood state and calls setup_event_trigger. That
 * method hangs lambdas on each card's DefaultTrackableEventHandler and SceneBehaviour, and
 * IsOldButterflyVersion chooses between two wirings: one flies a butterfly across the screen, the
 * other plays a painting animation per card. Update turns the first touch of each tap into a
 * raycast and acts on the name of the object hit, by messaging the inventory or the old-woman
 * painting, hiding rain or flipping a flag. UpdateMoodState records mood strings and maps them to
 * the moodState that get_current_mood returns.
 */
using UnityEngine;
using System.Collections.Generic;
using Vuforia;

public class MainGame : MonoBehaviour {
    /// <summary>
    /// Chooses the wiring in setup_event_trigger: true gives the butterfly flights, false gives the
    /// per-card painting animations. When true, the offtrack resets and the delayed dande1 start do
    /// nothing.
    /// </summary>
    public bool IsOldButterflyVersion; 
    /// <summary>
    /// Set to nertual in Start and changed afterwards only by UpdateMoodState.
    /// </summary>
    moodState enCurrentMood;
    public bool bTestUIOpen;
    /// <summary>
    /// Created empty in Start; UpdateMoodState appends every string it receives, including strings
    /// that map to no mood.
    /// </summary>
    private List<string> m_moodlist;
 
    public GameObject butterfly;

    public static int index_now;

    public GameObject Painting_Tree; 
    public GameObject Painting_OldWoman;
    public GameObject painting_stone;
    public GameObject painting_glasshour;
    public GameObject painting_dandelion;
    public GameObject painting_eclipse;
    public GameObject Painting_Cocoon;
    public GameObject Painting_lab_test;
    
    public GameObject target_dande1;
    public GameObject target_dande2;
    public GameObject target_dande3;
    public GameObject target_dande4;
    public GameObject target_dande5;
    public GameObject target_dande6;


    public GameObject InventoryContainer; 

    public GameObject ParticlePrefab;

    public GameObject WeatherManager; 

    public GameObject lab_test_machine; 

    /// <summary>
    /// Static, so it is shared by every MainGame and kept across scene loads; dande1_delayed_start
    /// sets it to true, and Start clears it only in the animation wiring.
    /// </summary>
    public static bool story_started;
    private static Singleton<MonoBehaviour> my_singleton;
    bool g_bDebugGUIOpen;
    private bool treeReverse = true;
    public static bool forward_flag = true;

    /// <summary>
    /// Static flag that starts true and is flipped by each tap on Trigger_lab_test.
    /// </summary>
    public static bool lab_test_machine_running = true;

    /// <summary>
    /// Gaining and losing a card both reset that card's SceneBehaviour and hide the butterfly in
    /// this component's field, so a card starts from its initial state each time it is seen. Each
    /// lambda captures image_target, so calling this twice for one card stacks duplicate handlers.
    /// </summary>
    void setup_track_on(GameObject image_target)
    {
        image_target.GetComponent<DefaultTrackableEventHandler>().track_on_func += () =>
        {
            
            image_target.GetComponent<SceneBehaviour>().reset_state();
            if (butterfly != null)
            {
                butterfly.GetComponent<butterfly_fly_across>().hide_butterfly();
            }

            return true;
             
        };

        image_target.GetComponent<DefaultTrackableEventHandler>().track_off_func += () =>
        {
            image_target.GetComponent<SceneBehaviour>().reset_state();
            if (butterfly != null)
            {
                butterfly.GetComponent<butterfly_fly_across>().hide_butterfly();
            }
            return true;
        };
    }
    /// <summary>
    /// When the card's scene reaches its last frame, the butterfly flies from startx to endx. That
    /// butterfly comes from the card's own SceneBehaviour, because the local below shadows the
    /// field of the same name.
    /// </summary>
    void setup_on_last_frame(GameObject image_target,float startx,float endx)
    {
        image_target.GetComponent<SceneBehaviour>().on_last_frame +=() =>
        {
            GameObject butterfly = image_target.GetComponent<SceneBehaviour>().butterfly;
            var butterfly_script = butterfly.GetComponent<butterfly_fly_across>();
            butterfly_script.start_flying(startx, endx);
            return true;
        };
    }

    /// <summary>
    /// Runs 1.5 seconds after card 2 is tracked. GameObject.Find returns only active objects, so
    /// the child must be active; a null result would make GetComponent throw. The story is marked
    /// as started before the first animation begins.
    /// </summary>
    private void dande1_delayed_start()
    {
        if(!IsOldButterflyVersion)
        {
            GameObject dandeAnim2 = GameObject.Find("ImageTargetCard_dande2/painting_1_animation");
            dande1_animation dande1_script = dandeAnim2.GetComponent<dande1_animation>();
            story_started = true;

            dande1_script.start_animation();
        }
        
    }

    /// <summary>
    /// Invoke finds the method by its name string, so renaming dande1_delayed_start breaks this
    /// without a compile error. Each track-on schedules another call, so tracking card 2 twice
    /// within 1.5 seconds calls start_animation twice.
    /// </summary>
    private void delayed_start_animation()
    {
        if (!IsOldButterflyVersion)
        {
            Invoke("dande1_delayed_start", 1.5f);
        }
    }

	/// <summary>
	/// Called once from Start; calling it again would register every handler a second time.
	/// </summary>
	void setup_event_trigger()
	{

        // In the butterfly wiring every card resets and hides the butterfly on both track on and
        // track off. Cards 1 to 5 fly the butterfly across when their scene ends, and card 6 gets
        // no last-frame flight.
        if (IsOldButterflyVersion)
        {
            setup_track_on(target_dande1);
            setup_track_on(target_dande2);
            setup_track_on(target_dande3);
            setup_track_on(target_dande4);
            setup_track_on(target_dande5);
            setup_track_on(target_dande6);

            setup_on_last_frame(target_dande1, butterfly_fly_across.BeyondLeft, butterfly_fly_across.BeyondRight);
            setup_on_last_frame(target_dande2, butterfly_fly_across.BeyondLeft, butterfly_fly_across.BeyondRight);

            // Card 3 starts its last-frame flight at OffCentre because its track-on handler below
            // already flies the butterfly from BeyondLeft to that same point.
            setup_on_last_frame(target_dande3, butterfly_fly_across.OffCentre, butterfly_fly_across.BeyondRight);

            setup_on_last_frame(target_dande4, butterfly_fly_across.BeyondLeft, butterfly_fly_across.BeyondRight);

            setup_on_last_frame(target_dande5, butterfly_fly_across.BeyondLeft, butterfly_fly_across.BeyondRight);


        }



        // Card 3 now holds two track-on handlers, this one registered after the reset-and-hide
        // handler. Cards 5 and 6 mark their scene as animating as soon as they are seen.
        if (IsOldButterflyVersion)
        {
            target_dande3.GetComponent<DefaultTrackableEventHandler>().track_on_func += () =>
            {
                butterfly.GetComponent<butterfly_fly_across>().start_flying(butterfly_fly_across.BeyondLeft, butterfly_fly_across.OffCentre);
                return true;
            };

            target_dande5.GetComponent<DefaultTrackableEventHandler>().track_on_func += () =>
            {
                target_dande5.GetComponent<SceneBehaviour>().animating_flag = true;
                return true;
            };

            target_dande6.GetComponent<DefaultTrackableEventHandler>().track_on_func += () =>
            {
                target_dande6.GetComponent<SceneBehaviour>().animating_flag = true;
                return true;
            };

        }
        else
        {
            // In the animation wiring each card starts the previous painting's animation: card 2
            // starts painting 1 after a delay, cards 3 to 6 start paintings 2 to 5 at once, and
            // card 1 starts painting 6. No track-off handlers are registered in this wiring.
            target_dande2.GetComponent<DefaultTrackableEventHandler>().track_on_func += () =>
            {    
                delayed_start_animation();
		        return true;
		    };

            target_dande3.GetComponent<DefaultTrackableEventHandler>().track_on_func += () =>
            {
                //frame1 effect occurs when pic2 tracked
                GameObject dandeAnim3 = GameObject.Find("ImageTargetCard_dande3/painting_2_animation");
                dande2_animation dande2_script = dandeAnim3.GetComponent<dande2_animation>();

                dande2_script.start_animation();
		        return true;
		     };

            target_dande4.GetComponent<DefaultTrackableEventHandler>().track_on_func += () =>
            {
                //frame2 effect occurs when pic3 tracked
                GameObject dandeAnim4 = GameObject.Find("ImageTargetCard_dande4/painting_3_animation");
                Debug.Log("pic3 debug "+dandeAnim4);
                
                dande3_animation2 dande3_script2 = dandeAnim4.GetComponent<dande3_animation2>();

                dande3_script2.start_animation();
                return true;
			};

            target_dande5.GetComponent<DefaultTrackableEventHandler>().track_on_func += () =>
            {
                GameObject dandeAnim5 = GameObject.Find("ImageTargetCard_dande5/painting_4_animation");
                dande4_animation dande4_script = dandeAnim5.GetComponent<dande4_animation>();

                dande4_script.start_animation();
				return true;
			};

            target_dande6.GetComponent<DefaultTrackableEventHandler>().track_on_func += () =>
            {
                GameObject dandeAnim6 = GameObject.Find("ImageTargetCard_dande6/painting_5_animation");
                dande5_animation dande5_script = dandeAnim6.GetComponent<dande5_animation>();

                dande5_script.start_animation();
                return true;
            };

            target_dande1.GetComponent<DefaultTrackableEventHandler>().track_on_func += () =>
            {
                GameObject dandeAnim1 = GameObject.Find("ImageTargetCard_dande1/painting_6_animation");
                dande6_animation dande6_script = dandeAnim1.GetComponent<dande6_animation>();

                dande6_script.start_animation();

                return true;
            };
	    }
    }

    /// <summary>
    /// Resets painting 1's animation on card 2, but only in the animation wiring and only while the
    /// card's Animation component is not playing, so a running animation is allowed to finish. The
    /// five methods below follow the same card-to-painting pairing as setup_event_trigger.
    /// </summary>
    void d1_offtrack()
    {
        if (!IsOldButterflyVersion && !target_dande2.GetComponent<Animation>().isPlaying)
        {
            target_dande2.GetComponent<dande1_animation>().reset_animation();
        }
    }

    void d2_offtrack()
    {
        if (!IsOldButterflyVersion && !target_dande3.GetComponent<Animation>().isPlaying)
        {
            target_dande3.GetComponent<dande2_animation>().reset_animation();
        }
    }

    void d3_offtrack()
    {
        if (!IsOldButterflyVersion && !target_dande4.GetComponent<Animation>().isPlaying)
        {
            target_dande4.GetComponent<dande3_animation2>().reset_animation();
        }
    }

    void d4_offtrack()
    {
        if (!IsOldButterflyVersion && !target_dande5.GetComponent<Animation>().isPlaying)
        {
            target_dande5.GetComponent<dande4_animation>().reset_animation();
        }
    }

    void d5_offtrack()
    {
        if (!IsOldButterflyVersion && !target_dande6.GetComponent<Animation>().isPlaying)
        {
            target_dande6.GetComponent<dande5_animation>().reset_animation();
        }
    }

    void d6_offtrack()
    {
        if (!IsOldButterflyVersion && !target_dande1.GetComponent<Animation>().isPlaying)
        {
            target_dande1.GetComponent<dande6_animation>().reset_animation();
        }
    }


	void Start () {
        
        // SetFocusMode returns false when the device lacks continuous autofocus; the game then
        // carries on with its default focus.
        var status = Vuforia.CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        
        if (!status)
        {
            Debug.Log("Failed to set focus mode (unsupported mode).");
        }

        m_moodlist = new List<string>();

        bTestUIOpen = false;
        g_bDebugGUIOpen = false;
        enCurrentMood = moodState.nertual;
        

        setup_event_trigger();
        if (!IsOldButterflyVersion)
        {
            // Only the animation wiring clears this static flag, so in the butterfly wiring it
            // keeps any value left from an earlier scene.
            story_started = false;
        }
        Debug.Log("start in MainGame debug");
       
    }

    public moodState get_current_mood()
    {
        return enCurrentMood;
    }

    public moodState SendState;
    public bool holdingDown;
    private bool treeAnimating;
    public GUIText debugText;
    private int lab_test_state;
    private GUIText mygui;

	void Update () {

        // Only the first touch is read, and only in its Began phase, so a held or moving finger
        // triggers at most one action per tap.
        if (Input.touchCount > 0)
        {

            

            Debug.Log("touch count more than 0");

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // Construct a ray from the current touch coordinates
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                // Physics.Raycast reports only the nearest object that has a collider, and
                // Camera.main needs a camera tagged MainCamera.
                if (Physics.Raycast(ray, out hit))
                {

                    Debug.Log("FindNearestParticle-1-Raycast:" + hit.transform.gameObject.name);

                    // Each check compares the exact object name, so renaming an object in the
                    // scene silently turns off its action. SendMessage calls AddItemToInventory on
                    // InventoryContainer's components, with the item as the argument.
                    if (hit.transform.gameObject.name == "Item_Rose")
                    {
                        Debug.Log("Dragging rose");
                        InventoryContainer.SendMessage("AddItemToInventory", ITEMS.ITEM_ROSE);

                    }

                    if (hit.transform.gameObject.name == "Item_Bread")
                    {
                        InventoryContainer.SendMessage("AddItemToInventory", ITEMS.ITEM_BREAD);
                    }

                    if (hit.transform.gameObject.name == "Item_Cockie")
                    {
                        InventoryContainer.SendMessage("AddItemToInventory", ITEMS.ITEM_COOKIE);
                    }

                    // Glu and Spray are deactivated once collected, so each can be taken only
                    // once; rose, bread, cookie and water stay in place, and every tap on them
                    // sends another AddItemToInventory message.
                    if (hit.transform.gameObject.name == "Item_Glu")
                    {
                        InventoryContainer.SendMessage("AddItemToInventory", ITEMS.ITEM_GLU);
                        hit.transform.gameObject.SetActive(false);
                    }

                    if (hit.transform.gameObject.name == "Item_Spray")
                    {
                        InventoryContainer.SendMessage("AddItemToInventory", ITEMS.ITEM_SPRAY);
                        hit.transform.gameObject.SetActive(false);
                    }

                    if (hit.transform.gameObject.name == "Item_Water")
                    {
                        InventoryContainer.SendMessage("AddItemToInventory", ITEMS.ITEM_WATER);
                    }


                    // Sends the surprised_after mood to the components on the old-woman painting.
                    if (hit.transform.gameObject.name == "Trigger_OldLadyLight")
                    {
                        Painting_OldWoman.SendMessage("MoodUpdate", moodState.surprised_after);
                    }


                    if (hit.transform.gameObject.name == "Trigger_BreadShelter")
                    {
                    }

                    // The renderer is turned off before the object is deactivated; Transform.Find
                    // also finds "rain" once it is inactive, so a second tap repeats both.
                    if (hit.transform.gameObject.name == "Trigger_RoseShelter")
                    {
                        WeatherManager.transform.Find("rain").GetComponent<Renderer>().enabled = false;
                        WeatherManager.transform.Find("rain").gameObject.SetActive(false);
                    }

                    if (hit.transform.gameObject.name == "Trigger_tree")
                    {
                        if (Painting_Tree != null)
                        {
                            Debug.Log("Click on trigger tree");
                        }
                    }

                    if (hit.transform.gameObject.name == "Trigger_cocoon")
                    {
                    }

                    if (hit.transform.gameObject.name == "Trigger_glasshour")
                    {
                    }

                    if (hit.transform.gameObject.name == "Trigger_dandelion")
                    {
                    }

                    if (hit.transform.gameObject.name == "Trigger_stone")
                    {
                    }

                    if (hit.transform.gameObject.name == "Trigger_eclipse")
                    {
                    }


                    if (hit.transform.gameObject.name == "Trigger_HoleStuff")
                    {
                         // Sends sad_after to the painting and hides the rain the same way
                         // Trigger_RoseShelter does. WeatherManager must have a direct child named
                         // rain, or Find returns null and the call throws.
                         Painting_OldWoman.SendMessage("MoodUpdate", moodState.sad_after);

                        WeatherManager.transform.Find("rain").GetComponent<Renderer>().enabled = false;
                        WeatherManager.transform.Find("rain").gameObject.SetActive(false);
                    }

                    if (hit.transform.gameObject.name == "Trigger_lab_test")
                    {
                        // Each tap inverts the static flag, so two taps bring it back to its
                        // earlier value.
                        lab_test_machine_running = !lab_test_machine_running;
                    }
                }

                else
                {
                    Debug.Log("ray cast didnt hit ");
                }
            }
        }
    }

    void ShowMoodHistory()
    {
    }
    /// <summary>
    /// The raw string is stored first and then mapped. Matching is exact and case-sensitive, so any
    /// string not listed, such as "Happy", leaves the mood at nertual.
    /// </summary>
    public void UpdateMoodState(string newMood)
    {
        m_moodlist.Add(newMood);
        Debug.Log("UpdateMoodState-"+newMood);

        moodState newMoodState = moodState.nertual;
        if(newMood == "nertual")
        {
            
            newMoodState = moodState.nertual;
        }
        if(newMood == "sad")
        {
            newMoodState = moodState.sad;
        }
        if(newMood == "disgust")
        {
            newMoodState = moodState.surprised;
        }
        if(newMood == "angry")
        {
            newMoodState = moodState.angry;
        }
        if(newMood == "happy")
        {
            newMoodState = moodState.happy;
        }

        enCurrentMood = newMoodState;
    }
}

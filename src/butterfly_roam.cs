/*
 * Holds per-frame state for a roaming flyer. Start records the spawn point as origin. Each Update
 * cross-fades the Take 001 clip, steps the State machine, measures the distance from origin, and
 * classifies the vertical offset against ybound with y_boundary_check.
 */
using System.Linq;
using UnityEngine;

public class butterfly_roam : MonoBehaviour
{

    public float ybound = 2.0f;
    public float xbound = 2.0f;
    private bool moving_right = true;
    private bool moving_up	= true;
    private Vector3	origin;

    private	bool pause;
    private	float pause_start;
    private	float pause_duration;

    private enum MoveState	{Up, Down, Pause};
    private enum BoundState	{Above, Within, Below};
    private enum State {
        Invalid,
        UpWithin, UpAbove, UpBelow,
        DownWithin, DownAbove, DownBelow,
        PauseAbove, PauseBelow
    };

    private State curr_state;

    private static float up_speed = 1.0f;
    private static float right_speed = 0.8f;
    /// <summary>
    /// This is a velocity per second along y. Update scales it by Time.deltaTime and speed_modifier
    /// to get a per-frame step, for example 1.0 * 0.02 s = 0.02 units.
    /// </summary>
    private Vector3	up_vect		= new Vector3(0, up_speed,	0);
    private Vector3	right_vect	= new Vector3(right_speed  ,0 ,	0);

    void Start()
    {
        origin				= transform.position;
        pause_duration		= 1.0f;
        curr_state			= State.Invalid;
    }


    private BoundState y_boundary_check(Vector3 position, Vector3 origin, float ybound)
    {
        // The offset is read from transform.position. Within covers |offset| <= ybound, so with
        // ybound 2 an offset of -2.5 returns Above and +2.5 returns Below.
        float	up			= transform.position.y - origin.y;
        float	up_abs		= Mathf.Abs(up);
			
        if (up_abs > ybound)
        {
            if (up < 0)
            {
                return BoundState.Above;
            } else {
                return BoundState.Below;
            }
        } else {
            return BoundState.Within;
        }
    }


    void Update()
    {
        GetComponent<Animation>().CrossFade("Take 001", 0.005f);
        switch(curr_state) {
            case State.Invalid:
                // Invalid is the value Start sets, and the first Update moves it to UpWithin.
                curr_state = State.UpWithin;	// Assume we always start from below.
                break;
						
            case State.UpWithin:
                break;
            case State.UpAbove:
                break;
            case State.UpBelow:
                break;

            case State.DownWithin:
                break;
            case State.DownAbove:
                break;
            case State.DownBelow:
                break;

            case State.PauseAbove:
                break;
            case State.PauseBelow:
                break;
            default:
                break;
        }

        float diff_mag		= Vector3.Distance(transform.position, origin);
        float speed_modifier = 1.0f;
        Vector3	up_diff		= up_vect * Time.deltaTime * speed_modifier;

        BoundState up_bound_state = y_boundary_check(transform.position, origin, ybound);
    }
}

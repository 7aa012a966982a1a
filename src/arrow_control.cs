/*
 * Drives five arrows through a one-way sequence of stages from 0 to 5. Start caches the
 * arrow_animate components and the end markers, then enters stage 0. Painting scripts call
 * activate_arrow_index with the next stage as their animations begin. Each stage switches off the
 * arrows for steps already passed and re-aims the rest at that stage's markers. Stage 6 resets the
 * five painting animations and starts again at 0.
 */
using UnityEngine;

public class arrow_control : MonoBehaviour {
	public int curr_index = 0;
	/// <summary>
	/// These are end markers found by path in Start. The markers for stage k become the targets of
	/// the arrows still running at that stage.
	/// </summary>
	GameObject end1_2, end1_3, end1_4, end1_5, end1_6, end2_3, 
			   end2_4, end2_5, end2_6, end3_4, end3_5, end3_6, 
			   end4_5, end4_6, end5_6;
	arrow_animate anim2, anim3, anim4, anim5, anim6;
	public GameObject[] arrows;
	// Use this for initialization
	public void activate_arrow_index(int index)
	{
		// Indices outside 0 to 6 are ignored.
		if(index >= 0 && index <= 6)
		{
			if(index == 6)
			{
				index = 0;
				curr_index = 0;
				// A missing object or component throws here, after curr_index has already been set
				// to 0.
				GameObject.Find("ImageTargetCard_dande2/painting_1_animation").GetComponent<dande1_animation>().reset_animation();
				GameObject.Find("ImageTargetCard_dande3/painting_2_animation").GetComponent<dande2_animation>().reset_animation();
				GameObject.Find("ImageTargetCard_dande4/painting_3_animation").GetComponent<dande3_animation2>().reset_animation();
				GameObject.Find("ImageTargetCard_dande5/painting_4_animation").GetComponent<dande4_animation>().reset_animation();
				GameObject.Find("ImageTargetCard_dande6/painting_5_animation").GetComponent<dande5_animation>().reset_animation();
			}
		
			
			// Stages only move forward: at stage 2 a call with 1 does nothing, while a repeated 2
			// applies stage 2 again. After a 6, curr_index is 0, so stage 0 runs again.
			if(index >= curr_index)
			{
				curr_index = index;
				if(index == 0)
				{
					// Stage 0 shows all five arrows, aimed at the end1 markers.
					anim2.animate_flag = true;
					anim3.animate_flag = true;
					anim4.animate_flag = true;
					anim5.animate_flag = true;
					anim6.animate_flag = true;
					
					anim2.end_pos = end1_2;
					anim3.end_pos = end1_3;
					anim4.end_pos = end1_4;
					anim5.end_pos = end1_5;
					anim6.end_pos = end1_6;
				}
				
				if(index == 1)
				{
					// An arrow switched off here hides its renderers on its own next Update.
					anim2.animate_flag = false;
					anim3.animate_flag = true;
					anim4.animate_flag = true;
					anim5.animate_flag = true;
					anim6.animate_flag = true;
					
					anim3.end_pos = end2_3;
					anim4.end_pos = end2_4;
					anim5.end_pos = end2_5;
					anim6.end_pos = end2_6;
				}
				
				if(index == 2)
				{
					anim2.animate_flag = false;
					anim3.animate_flag = false;
					anim4.animate_flag = true;
					anim5.animate_flag = true;
					anim6.animate_flag = true;
					
					anim4.end_pos = end3_4;
					anim5.end_pos = end3_5;
					anim6.end_pos = end3_6;
				}
				
				if(index == 3)
				{
					anim2.animate_flag = false;
					anim3.animate_flag = false;
					anim4.animate_flag = false;
					anim5.animate_flag = true;
					anim6.animate_flag = true;
					
					anim5.end_pos = end4_5;
					anim6.end_pos = end4_6;
				}
				
				if(index == 4)
				{
					anim2.animate_flag = false;
					anim3.animate_flag = false;
					anim4.animate_flag = false;
					anim5.animate_flag = false;
					anim6.animate_flag = true;
					
					anim6.end_pos = end5_6;
				}
				
				// Stage 5 hides every arrow.
				if(index == 5)
				{
					anim2.animate_flag = false;
					anim3.animate_flag = false;
					anim4.animate_flag = false;
					anim5.animate_flag = false;
					anim6.animate_flag = false;
				}
			}
		}
	}

	void Start () 
	{
		// find anims
		anim2 = arrows[1].GetComponent<arrow_animate>();
		// arrows needs at least six entries, because slots 1 to 5 are read and slot 0 is not.
		anim3 = arrows[2].GetComponent<arrow_animate>();
		anim4 = arrows[3].GetComponent<arrow_animate>();
		anim5 = arrows[4].GetComponent<arrow_animate>();
		anim6 = arrows[5].GetComponent<arrow_animate>();
		
		// find ends

		
		end1_2 = GameObject.Find("ImageTargetCard_dande3/end1");
		end1_3 = GameObject.Find("ImageTargetCard_dande4/end1");
		end1_4 = GameObject.Find("ImageTargetCard_dande5/end1");
		end1_5 = GameObject.Find("ImageTargetCard_dande6/end1");
		end1_6 = GameObject.Find("ImageTargetCard_dande1/end1");
		
		end2_3 = GameObject.Find("ImageTargetCard_dande4/end2");
		end2_4 = GameObject.Find("ImageTargetCard_dande5/end2");
		end2_5 = GameObject.Find("ImageTargetCard_dande6/end2");
		end2_6 = GameObject.Find("ImageTargetCard_dande1/end2");
		end3_4 = GameObject.Find("ImageTargetCard_dande5/end3");
		end3_5 = GameObject.Find("ImageTargetCard_dande6/end3");
		end3_6 = GameObject.Find("ImageTargetCard_dande1/end3");
		end4_5 = GameObject.Find("ImageTargetCard_dande6/end4");
		end4_6 = GameObject.Find("ImageTargetCard_dande1/end4");
		end5_6 = GameObject.Find("ImageTargetCard_dande1/end5");
		
		// Entering stage 0 makes every arrow visible and aimed at its first target as the scene
		// opens.
		activate_arrow_index(0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}

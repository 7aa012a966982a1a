/*
 * Holds two inspector-set arrays, one of GameObjects and one of moodState values, with no logic.
 */
using UnityEngine;

public class TriggerItemsManager : MonoBehaviour
{
	public GameObject[] TriggerItemToShow;
	public moodState[] StatusToShow;
	
}

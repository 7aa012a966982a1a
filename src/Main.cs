/*
 * Switches between six scene roots with the number keys. All roots start hidden, key 1 shows
 * Dande1, and each key from 2 to 6 hides the previous root and shows its own.
 */
using UnityEngine;

public class Main : MonoBehaviour {

    public GameObject Dande1;
    public GameObject Dande2;
    public GameObject Dande3;
    public GameObject Dande4;
    public GameObject Dande5;
    public GameObject Dande6;

	// Use this for initialization
	void Start () {
        Dande1.SetActive(false);
        Dande2.SetActive(false);
        Dande3.SetActive(false);
        Dande4.SetActive(false);
        Dande5.SetActive(false);
        Dande6.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () {

        if(Input.GetKeyDown("1"))
        {
            Dande1.SetActive(true);
        }
        // Each key hides only its immediate predecessor, so pressing keys out of order, for
        // example 1 then 3, leaves Dande1 active alongside Dande3.
        if(Input.GetKeyDown("2"))
        {
            Dande1.SetActive(false);
            Dande2.SetActive(true);
        }
        if (Input.GetKeyDown("3"))
        {
            Dande2.SetActive(false);
            Dande3.SetActive(true);
        }
        if (Input.GetKeyDown("4"))
        {
            Dande3.SetActive(false);
            Dande4.SetActive(true);
        }
        if (Input.GetKeyDown("5"))
        {
            Dande4.SetActive(false);
            Dande5.SetActive(true);
        }
        if (Input.GetKeyDown("6"))
        {
            Dande5.SetActive(false);
            Dande6.SetActive(true);
        }
	}
}

using UnityEngine;
using Vuforia;

/// <summary>
/// Subclass of DefaultTrackableEventHandler whose Start and Update bodies are empty.
/// </summary>
public class myTrackableEventHandler : DefaultTrackableEventHandler
{

    // Use this for initialization
    void Start ()
    {
		
    }

    // Update is called once per frame
    void Update ()
    {
	        
    }
}

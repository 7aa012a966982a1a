/*
 * Chooses which scene to load from the device location, and shows a line of dots while that scene
 * loads. Start subscribes to the LocationInfo status event. The handler starts an asynchronous
 * level load and keeps the operation in async. Update reads async each frame to redraw the loading
 * text.
 */
using System;
using System.Linq;
using UnityEngine;

public class SceneChooser : MonoBehaviour
{
    /// <summary>
    /// These are the targets tested by IsWithin1KmOfTargetLocations. With an empty array, Any
    /// returns false, so an Ok status then always loads the second scene.
    /// </summary>
    public Location[] Locations = new[]
    {
        new Location("ASM", 1.28607f, 103.859f)
    };

    public LocationInfo LocationInfo;
    private AsyncOperation async;

    private string DebugOutput
    {
        get
        {
            return GameObject.Find("GUITextX").GetComponent<GUIText>().text;
        }
        set
        {
            GameObject.Find("GUITextX").GetComponent<GUIText>().text = value;
        }
    }
    private string LoadingText 
    {
        get
        {
            return GameObject.Find("LoadingText").GetComponent<GUIText>().text;
        }
        set
        {
            GameObject.Find("LoadingText").GetComponent<GUIText>().text = value;
        }
    }

    private void Start()
    {
        LocationInfo.StatusUpdate += LocationInfo_StatusUpdate;
    }

    private void Update()
    {
        if (async == null)
        {
            LoadingText = "Loading\n";
        }
        else
        {
            // The dots grow with load progress: 0.5 gives ceil(6.5) = 7 dots, and 0.9 gives
            // ceil(11.7) = 12.
            LoadingText = "Loading\n" + new String('.', (int)Math.Ceiling(async.progress * 13));
        }
    }

    private void LocationInfo_StatusUpdate(object sender, EventArgs e)
    {
        // Statuses not listed here start no load, so async stays null and the text stays at
        // "Loading".
        switch (LocationInfo.Status)
        {
            case LocationStatus.UnableToDetermineDeviceLocation:
            case LocationStatus.NotEnabledByUser:
            case LocationStatus.TimedOut:
                async = Application.LoadLevelAsync("dandelion_scene");
                break;
            case LocationStatus.Ok:
                if (IsWithin1KmOfTargetLocations())
                {
                    async = Application.LoadLevelAsync("dandelion_scene");
                }
                else
                {
                    async = Application.LoadLevelAsync("dandelion_scene_rev227");
                }
                break;
        }
    }

    private bool IsWithin1KmOfTargetLocations()
    {
        LatLon currLatLon = new LatLon(LocationInfo.Latitude, LocationInfo.Longitude);
        // Subtracting the accuracy divided by 1000 widens the radius by the error margin: a target
        // 1.3 km away with accuracy 400 gives 1.3 - 0.4 = 0.9, which passes.
        return Locations.Any(targetLocation => Geolocation.GetDistanceKM(targetLocation.LatLon, currLatLon) - LocationInfo.HorizontalAccuracy / 1000f <= 1);
    }
}

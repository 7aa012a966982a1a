using UnityEngine;
using System.Collections;

/// <summary>
/// This name matches UnityEngine.LocationInfo, so inside this file the name means this class, not
/// Unity's struct.
/// </summary>
public class LocationInfo : MonoBehaviour
{

    // Create a LocationInfo event so information is delivered throughout the game whenever it needs to be.
    public event System.EventHandler StatusUpdate;

    // We'll use this status code to do other things in-game.
    public LocationStatus Status;

    // These are the values that the game will request GPS-based information from.
    public float Latitude;
    public float Longitude;
    public float HorizontalAccuracy;
    public double Timestamp;

    // The location is fetched once when the component starts.
    IEnumerator Start()
    {
        // Wait a second to establish location services.
        yield return new WaitForSeconds(1);

        // Check if location services are enabled by the user.
        if(!Input.location.isEnabledByUser)
        {
            Status = LocationStatus.NotEnabledByUser;
            // SafeInvoke is an extension method; StatusUpdate has no subscribers until something
            // adds one.
            StatusUpdate.SafeInvoke(null);
            yield break;
        }

        // Start location services.
        Input.location.Start();

        // We'll use this to wait until the player's device  has determined its location.
        int maxWait = TimeoutInSeconds;
        // Waits up to TimeoutInSeconds seconds, about 20 by default, polling once per second while
        // the service initialises.
        while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
        {
            yield return new WaitForSeconds(1);
            maxWait--;
        }

        // If we timed out, that's a failure and we'll call that out.
        if (maxWait < 1 && Input.location.status == LocationServiceStatus.Initializing)
        {
            Status = LocationStatus.TimedOut;
            StatusUpdate.SafeInvoke(null);
            Input.location.Stop();
            yield break;
        }

        // Check to make sure we didn't fail on this one.
        if(Input.location.status == LocationServiceStatus.Failed)
        {
            Status = LocationStatus.UnableToDetermineDeviceLocation;
            StatusUpdate.SafeInvoke(null);
            Input.location.Stop();
            yield break;
        }

        // Assign collected data to our game's variables.
        Latitude = Input.location.lastData.latitude;
        Longitude = Input.location.lastData.longitude;
        HorizontalAccuracy = Input.location.lastData.horizontalAccuracy;
        Timestamp = Input.location.lastData.timestamp;
        Status = LocationStatus.Ok;
        StatusUpdate.SafeInvoke(null);

        // Stop location services now that we've received all the information we need.
        Input.location.Stop();
    }

    // This is an optional way to output the data we've received to the screen.
    public override string ToString()
    {
        return string.Format(@"---Location Info---{0}Latitude: {1}{0}Longitude: {2}{0}Horizontal Accuracy: {3}{0}Timestamp: {4}{0}", "\n", Latitude, Longitude, HorizontalAccuracy, Timestamp);
    }

    // A simple and optional field to set the timeout in seconds.
    public int TimeoutInSeconds = 20;
}

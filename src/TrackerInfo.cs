using UnityEngine;
using System;
using Vuforia;

public class TrackerInfo : MonoBehaviour
{
    /// <summary>
    /// Only the first TrackerInfo to wake is stored; later instances still work but are not
    /// reachable through Instance.
    /// </summary>
    public static TrackerInfo Instance;

    public float UpdatePeriod = 1;

    public event EventHandler<TrackingEventArgs> AddTrackableName;
    public event EventHandler<TrackingEventArgs> TrackableFound;
    public event EventHandler<TrackingEventArgs> TrackableLost;
    
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// A helper function that adds this trackable to the database;
    /// used to ensure the trackable name is added in alphabetical order
    /// </summary>
    /// <param name="trackableName">This trackable's name</param>
    public void OnAddTrackable(string trackableName)
    {
        // Every event from this class uses a null sender; handlers rely only on the event args.
        AddTrackableName.SafeInvoke(null, new TrackingEventArgs { TrackableName = trackableName });
    }
    
    /// <summary>
    /// Trackable found event
    /// </summary>
    /// <param name="trackableName">This trackable's name</param>
    /// <param name="position">A vector of the trackable's x, y, z position</param>
    /// <param name="rotation">A quaternion of the trackable's x, y, z, w rotation</param>
    public void OnTrackableFound(string trackableName, Vector3 position, Quaternion? rotation)
    {
        // Position converts to a non-null Vector3?, while rotation is passed on exactly as given
        // and may be null.
        TrackableFound.SafeInvoke(null, new TrackingEventArgs { TrackableName = trackableName, Position = position, Rotation = rotation });
    }
    
    /// <summary>
    /// Trackable lost event
    /// </summary>
    /// <param name="trackableName">This trackable's name</param>
    public void OnTrackableLost(string trackableName)
    {
        // Lost events carry only the name; Position and Rotation stay null.
        TrackableLost.SafeInvoke(null, new TrackingEventArgs { TrackableName = trackableName });
    }
}

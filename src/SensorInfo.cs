using UnityEngine;
using System;

/// <summary>
/// Wraps Unity's global sensor settings and raises events when screen or device orientation
/// changes.
/// </summary>
public class SensorInfo : MonoBehaviour
{
    /// <summary>
    /// Holds the orientation seen in the previous frame, for comparison in Update.
    /// </summary>
    private DeviceOrientation prevDeviceOrientation;

    public event EventHandler ScreenOrientationChanged;
    public event EventHandler DeviceOrientationChanged;

    #region Public Properties

    public bool CompassEnabled 
    {
        get { return Input.compass.enabled; }
        private set
        {
            Input.compass.enabled = value;
        }
    }

    public bool GyroEnabled
    {
        get { return Input.gyro.enabled; }
        private set
        {
            Input.gyro.enabled = value;
        }
    }

    public bool CompensateSensors
    {
        get { return Input.compensateSensors; }
        private set
        {
            Input.compensateSensors = value;
        }
    }

    public ScreenOrientation ScreenOrientation
    {
        get { return Screen.orientation; }
    }

    public DeviceOrientation DeviceOrientation
    {
        get { return Input.deviceOrientation; }
    }

    #endregion

    // Use this for initialization
    void Start ()
    {
        // Seeded here so the first Update does not report a change.
        this.prevDeviceOrientation = Input.deviceOrientation;
        // An event handler has to subscribe to this class's exposed event
        // but this class subscribes to the other classes' internal event here...
        ScreenAutoRotate.OrientationChanged += OnScreenOrientationChanged;
    }

    void OnDestroy()
    {
        ScreenAutoRotate.OrientationChanged -= OnScreenOrientationChanged;
    }

    void Update()
    {
        // Device orientation is not exposed in AutoRotate class
        // so an event cannot be subscribed to it...
        // Only MonoBehaviour subclasses can use Update
        // so the most appropriate option is to do it here:
        if(HasDeviceOrientationChanged())
        {
            // Used to update the database
            DeviceOrientationChanged.SafeInvoke(null);
        }
    }

    public void EnableSensors()
    {
        // These setters change global Input state, which affects every script that reads the
        // compass or gyro.
        CompassEnabled = true;
        CompensateSensors = true;
        GyroEnabled = true;
    }

    /// <summary>
    /// Text summary of the sensor flags, built from the live Input values.
    /// </summary>
    public string Info()
    {
        /***********************************
         *  BUILD SENSOR INFORMATION       *
         ***********************************/

        return
                   "---Sensors Info---" + "\n" +
                   "Compass: " + (CompassEnabled == true ? "Enabled" : "Disabled") + "\n" +
                   "Gyro: " + (GyroEnabled == true ? "Enabled" : "Disabled") + "\n" +
                   "Compensate Sensors: " + CompensateSensors;
    }

    /// <summary>
    /// When screen orientation changed event handler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnScreenOrientationChanged(object sender, EventArgs e)
    {
        // Used to update the database
        ScreenOrientationChanged.SafeInvoke(null);
    }

    /// <summary>
    /// Device orientation must be read from Update() because there are no events
    /// raised elsewhere and only MonoBehaviours (that can use Update())
    /// can subscribe to events
    /// </summary>
    /// <returns>Whether or not the device orientation has changed</returns>
    private bool HasDeviceOrientationChanged()
    {
        // The stored value is overwritten on every call, so each change is reported once, on the
        // frame it is first seen.
        bool orientationHasChanged = this.prevDeviceOrientation != Input.deviceOrientation;
        this.prevDeviceOrientation = Input.deviceOrientation;

        return orientationHasChanged;
    }
}

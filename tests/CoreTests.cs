/*
 * Steps single components frame by frame and checks what they leave behind: MainGame's mood for
 * each mood name, the camera's focus mode over time, the sensor, location and device reports, and
 * the null-tolerant helpers with the distance function. Each test asserts on component state or on
 * the console text that GameTest captures as Log.
 */
using System;
using UnityEngine;
using Vuforia;
using Xunit;

public class CoreTests : GameTest
{
    [Fact]
    public void MoodInputMapsToState()
    {
        Add<TrackerInfo>("Database Manager");
        MainGame game = NewMainGame(Cards());
        Player.Frame(0.02f);
        // "disgust" is expected to give moodState.surprised and "bored" moodState.nertual, so the
        // names do not map one to one.
        var expected = new[] { ("sad", moodState.sad), ("angry", moodState.angry), ("happy", moodState.happy),
                               ("disgust", moodState.surprised), ("bored", moodState.nertual) };
        foreach (var (input, state) in expected)
        {
            game.gameObject.SendMessage("UpdateMoodState", input);
            Assert.Equal(state, game.get_current_mood());
            Assert.Contains("UpdateMoodState-" + input, Log);
        }
    }

    [Fact]
    public void ContinuousAutofocusIsSetAndReapplied()
    {
        Add<Autofocus>("ARCamera");
        Player.Frame(0.02f);
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.CurrentFocusMode);
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_NORMAL);
        // 0.9 s is 45 frames with NORMAL still in place; 0.2 s more, 10 frames, must bring
        // continuous autofocus back, so it is expected to be reapplied between 0.9 s and 1.1 s
        // after the override.
        Run(0.9f);
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_NORMAL, CameraDevice.Instance.CurrentFocusMode);
        Run(0.2f);
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.CurrentFocusMode);
    }

    [Fact]
    public void CameraWithoutAutofocusLogsFailure()
    {
        // CameraDevice.Instance is one static object shared by all tests, so finally restores the
        // flag even when an assertion fails.
        CameraDevice.Instance.SupportsContinuousAutofocus = false;
        try
        {
            Add<Autofocus>("ARCamera");
            Player.Frame(0.02f);
            Assert.Contains("Failed to set focus mode (unsupported mode).", Log);
        }
        finally { CameraDevice.Instance.SupportsContinuousAutofocus = true; }
    }

    [Fact]
    public void ReportsListLiveValues()
    {
        SensorInfo sensors = Add<SensorInfo>("Database Manager");
        LocationInfo location = sensors.gameObject.AddComponent<LocationInfo>();
        int turns = 0;
        sensors.DeviceOrientationChanged += (s, e) => turns++;
        Input.location.SetFix(1.5f, 103.25f, 10);
        Run(1.1f);
        Assert.Contains("Gyro: Disabled", sensors.Info());
        sensors.EnableSensors();
        Assert.Equal("---Sensors Info---\nCompass: Enabled\nGyro: Enabled\nCompensate Sensors: True", sensors.Info());
        Input.SetDeviceOrientation(DeviceOrientation.LandscapeLeft);
        Run(0.1f);
        Assert.Equal(1, turns);
        Assert.Contains("Latitude: 1.5\nLongitude: 103.25\nHorizontal Accuracy: 10\n", location.ToString());
        Assert.Contains("Model: " + Environment.MachineName + "\nType: Desktop", DeviceInfo.GetDeviceInfo().ToString());
    }

    [Fact]
    public void NullHelpersAndHaversine()
    {
        string none = null;
        Assert.Equal(0, none.IfNotNull(s => s.Length));
        Assert.Equal(3, "abc".IfNotNull(s => s.Length));
        bool ran = false;
        none.IfNotNull(() => ran = true);
        Assert.False(ran);
        "x".IfNotNull(() => ran = true);
        Assert.True(ran);

        EventHandler handler = null;
        // SafeInvoke on a null delegate must not throw; once a handler is attached, the plain form
        // passes EventArgs.Empty and the generic form passes its own args.
        handler.SafeInvoke(null);
        EventArgs seen = null;
        handler += (s, e) => seen = e;
        handler.SafeInvoke(null);
        Assert.Same(EventArgs.Empty, seen);
        TrackingEventArgs args = new TrackingEventArgs { TrackableName = "a" };
        EventHandler<TrackingEventArgs> typed = (s, e) => seen = e;
        typed.SafeInvoke(null, args);
        Assert.Same(args, seen);

        EventHandler first = (s, e) => { }, second = (s, e) => { };
        // FirstMatchingHandler returns the handler the predicate accepts, or null when nothing
        // matches or the delegate itself is null.
        Assert.Same(second, (first + second).FirstMatchingHandler(d => d == (Delegate)second));
        Assert.Null((first + second).FirstMatchingHandler(d => false));
        Assert.Null(((EventHandler)null).FirstMatchingHandler(d => true));

        // Precision 2 rounds both sides to two decimals; 111.19 km is one degree of arc on a
        // sphere of radius 6371 km (6371 × π / 180 ≈ 111.195), and identical points give 0.
        Assert.Equal(111.19, Geolocation.GetDistanceKM(new LatLon(0, 0), new LatLon(1, 0)), 2);
        Assert.Equal(0, Geolocation.GetDistanceKM(new LatLon(1.3, 103.8), new LatLon(1.3, 103.8)), 6);
    }
}

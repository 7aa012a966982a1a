/*
 * Runs a Recorder against a RecorderListener on a free loopback port and checks the records it
 * posts over a play: startup records, location fixes and failures, tracking on and off, input
 * updates and their cancellation, and orientation changes. The tests drive frames, then read the
 * listener's records through Received, which waits for a count and then for the stream to settle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class RecorderTests : GameTest
{
    readonly RecorderListener server;
    readonly Recorder recorder;
    readonly GameObject card;
    readonly CultureInfo culture = CultureInfo.CurrentCulture;

    public RecorderTests()
    {
        // Port 0 makes the OS pick a free port; the probe stops at once so that RecorderListener
        // can bind the same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new RecorderListener("http://127.0.0.1:" + port + "/armuse/");
        for (WWW warmUp = new WWW("http://127.0.0.1:" + port + "/armuse/"); !warmUp.isDone;) Thread.Sleep(10);
        recorder = Add<Recorder>("Database Manager");
        recorder.URL = "http://127.0.0.1:" + port + "/armuse/index.php";
        recorder.TrackerInfo = recorder.gameObject.AddComponent<TrackerInfo>();
        recorder.SensorInfo = recorder.gameObject.AddComponent<SensorInfo>();
        recorder.LocationInfo = recorder.gameObject.AddComponent<LocationInfo>();
        recorder.LocationInfo.TimeoutInSeconds = 1;
        // The timings below are sized to these values: a 1 s location timeout, input updates every
        // 0.2 s and a 0.5 s cancellation period.
        recorder.InputUpdatePeriod = 0.2f;
        recorder.InputUpdateCancellationPeriod = 0.5f;
        card = Cards()[5];
        card.transform.position = new Vector3(1, 2, 3);
    }

    public override void Dispose() { server.Dispose(); CultureInfo.CurrentCulture = culture; base.Dispose(); }

    /// <summary>The records received (of one op, when given) once at least the given count have come and no more arrive.</summary>
    List<Dictionary<string, string>> Received(int atLeast, string op = null)
    {
        // Up to 200 waits of 50 ms, about 10 s, for the count; then four checks in a row, about
        // 200 ms, must see no new record before the records, filtered by op when one is given, are
        // returned.
        for (int i = 0; i < 200 && server.Records.Count < atLeast; i++) Thread.Sleep(50);
        for (int seen = -1, calm = 0; calm < 4; calm = server.Records.Count == seen ? calm + 1 : 0)
        {
            seen = server.Records.Count;
            Thread.Sleep(50);
        }
        return server.Records.Where(r => op == null || r["op"] == op).ToList();
    }

    [Fact]
    public void ServerReceivesEveryEventOfAPlay()
    {
        // Under de-DE a decimal comma would appear if values followed the current culture; the
        // latitude check below expects "1.5".
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Input.location.SetFix(1.5f, 103.25f, 10);
        Player.Frame(0.02f);
        Run(0.6f);
        // Nine startup records arrive in order: addDevice, one addTrackable per card, updateOS and
        // updateAppVersion; the location fix then adds updateLocation as the tenth.
        Assert.Equal(new[] { "addDevice", "addTrackable", "addTrackable", "addTrackable", "addTrackable", "addTrackable",
                             "addTrackable", "updateOS", "updateAppVersion" }, Received(9).Select(r => r["op"]));
        Assert.Equal(Enumerable.Range(1, 6).Select(n => "dande" + n), Received(9, "addTrackable").Select(r => r["trackableName"]));
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, Received(9)[0]["uniqueID"]);
        Assert.Equal(CurrentAppVersion.version, Received(9).Last()["appVersion"]);
        Run(0.5f);
        Assert.Equal("1.5", Received(10, "updateLocation").Single()["latitude"]);

        Track(card, true);
        Run(0.5f);
        // 14 is those ten plus one updateOnTrack and three updateInput from 0.5 s of tracking; the
        // card's position (1, 2, 3) and its identity rotation, w = 1, are posted.
        Dictionary<string, string> onTrack = Received(14, "updateOnTrack").First();
        Assert.Equal(new[] { "dande6", "1", "2", "3", "1" },
                     new[] { onTrack["trackableName"], onTrack["positionX"], onTrack["positionY"], onTrack["positionZ"], onTrack["rotationW"] });
        Assert.Equal(3, Received(14, "updateInput").Count);
        Track(card, false);
        Input.SetDeviceOrientation(DeviceOrientation.LandscapeLeft);
        Run(1.5f);
        int stopped = Received(18, "updateInput").Count;
        // Input updates outlast the loss of the card; the 5 to 6 range allows for where the stop
        // falls against the 0.2 s ticks, and the next second must add none.
        Assert.InRange(stopped, 5, 6);
        Run(1);
        Assert.Equal(stopped, Received(18, "updateInput").Count);
        Assert.Equal("dande6", Received(18, "updateOffTrack").Single()["trackableName"]);
        Assert.Equal("LandscapeLeft", Received(18, "updateDeviceOrientation").Single()["deviceOrientation"]);
    }

    [Fact]
    public void InputUpdatesGoOnWhenTheCardReturnsWithinThePeriod()
    {
        Run(0.6f);
        Track(card, true);
        Run(0.1f);
        Track(card, false);
        // 0.3 s without the card is under the 0.5 s cancellation period, so updates are expected
        // to go on once it returns.
        Run(0.3f);
        Track(card, true);
        Run(0.9f);
        int before = Received(12, "updateInput").Count;
        Run(0.4f);
        Assert.True(Received(server.Records.Count + 2, "updateInput").Count >= before + 2);
    }

    [Theory]
    [InlineData("off", "NotEnabledByUser")]
    [InlineData("fail", "UnableToDetermineDeviceLocation")]
    [InlineData("none", "TimedOut")]
    public void LocationFailuresArePosted(string gps, string status)
    {
        if (gps == "off") Input.location.SetDisabledByUser();
        if (gps == "fail") Input.location.SetFailed();
        // 2.5 s exceeds the 1 s timeout, so "none", with no fix set, ends as TimedOut; each case
        // posts one failure status as the tenth record and no updateLocation.
        Run(2.5f);
        Assert.Equal(status, Received(10, "updateLocationFailedStatus").Single()["locationStatus"]);
        Assert.Empty(Received(10, "updateLocation"));
    }

    [Fact]
    public void ScreenRotationIsReportedAndTheCloudPutBack()
    {
        Camera camera = MainCamera();
        GameObject cloud = Make("cloud", camera.transform, new Vector3(0.1f, 0, 1));
        camera.gameObject.AddComponent<ScreenAutoRotate>().cloud = cloud;
        GameObject butterfly = Make("butterfly", camera.transform);
        butterfly.AddComponent<butterfly_fly_across>();
        Clips(butterfly, "Take 001", 1);
        camera.transform.rotation = Quaternion.Euler(0, 40, 0);
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Run(0.6f);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        butterfly.GetComponent<butterfly_fly_across>().start_flying(0, 1);
        float portraitEnd = butterfly.GetComponent<butterfly_fly_across>().xmax;

        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Run(0.1f);
        // In landscape the cloud is expected at viewport y 0.95 and the butterfly's xmax bound to
        // differ from its portrait value; the orientation change is posted once.
        Assert.Equal(0.95f, camera.WorldToViewportPoint(cloud.transform.position).y, 3);
        Assert.NotEqual(portraitEnd, butterfly.GetComponent<butterfly_fly_across>().xmax);
        Assert.Equal("LandscapeLeft", Received(10, "updateScreenOrientation").Single()["screenOrientation"]);
        Run(0.2f);
        cloud.transform.position = Vector3.zero;
        Run(0.1f);
        // After the rotation has been handled, moving the cloud to the origin is no longer undone.
        Assert.Equal(Vector3.zero, cloud.transform.position);
        Assert.Equal(0.15f, butterfly.transform.localPosition.z, 3);
    }
}

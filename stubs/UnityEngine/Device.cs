// Stand-in of the Unity engine: time, logging, application and scene loading, input and sensors,
// the screen, system information and web requests.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e)
        {
            // Only the type, the message and the first stack line are printed; Unity logs the
            // whole stack trace.
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + at);
        }
        /// <summary>Draws nothing: there is no editor view here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0) { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadLevel(string name) { Player.sceneToLoad = name; }

        /// <summary>Loads the scene once its progress, rising each frame, reaches 1.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            // loadedLevelName changes here at once, before the load completes; in Unity it names
            // the new level only after that level has loaded.
            loadedLevelName = name;
            return Player.asyncLoad = new AsyncOperation();
        }

        public static void Quit()
        {
            Console.WriteLine("Application quit");
            Player.Running = false;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>
    /// Only None and Escape exist here, far fewer than the key codes Unity defines.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }

    public class Compass
    {
        public bool enabled;
        public float magneticHeading, trueHeading;
        public Vector3 rawVector;
        public double timestamp;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
        public Vector3 gravity, rotationRate, rotationRateUnbiased, userAcceleration;
        public float updateInterval;
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude, longitude, horizontalAccuracy;
        public double timestamp;
    }

    /// <summary>The GPS: by default enabled and never getting a fix; the host gives it a fix or a failure.</summary>
    public class LocationService
    {
        bool failed, hasFix;
        public bool isEnabledByUser { get; private set; } = true;
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData { get; private set; }

        public void Start() { status = hasFix ? LocationServiceStatus.Running : failed ? LocationServiceStatus.Failed : LocationServiceStatus.Initializing; }
        public void Stop() { status = LocationServiceStatus.Stopped; }

        public void SetFix(float latitude, float longitude, float horizontalAccuracy)
        {
            double now = (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;
            lastData = new LocationInfo { latitude = latitude, longitude = longitude, horizontalAccuracy = horizontalAccuracy, timestamp = now };
            hasFix = true;
            if (status == LocationServiceStatus.Initializing) status = LocationServiceStatus.Running;
        }
        public void SetDisabledByUser() { isEnabledByUser = false; }
        public void SetFailed()
        {
            failed = true;
            if (status == LocationServiceStatus.Initializing) status = LocationServiceStatus.Failed;
        }
    }

    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<string> keysDown = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static Vector3 acceleration { get; private set; }
        public static Compass compass { get; private set; }
        public static Gyroscope gyro { get; private set; }
        public static bool compensateSensors { get; set; }
        public static DeviceOrientation deviceOrientation { get; private set; }
        public static LocationService location { get; private set; }

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Any name is accepted and compared ignoring case; Unity throws an ArgumentException for a
        /// key name it does not know.
        /// </summary>
        public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key.ToString()); }

        // Host-facing setters. Touches and keys last for the next frame.
        public static void SetTouch(Vector2 position) { touches.Add(new Touch { phase = TouchPhase.Began, position = position }); }
        public static void SetKeyDown(string name) { keysDown.Add(name); }
        public static void SetAcceleration(Vector3 value) { acceleration = value; }
        public static void SetDeviceOrientation(DeviceOrientation value) { deviceOrientation = value; }

        internal static void EndFrame() { touches.Clear(); keysDown.Clear(); }

        internal static void Reset()
        {
            EndFrame();
            acceleration = new Vector3(0, 0, -1);
            compass = new Compass();
            gyro = new Gyroscope();
            compensateSensors = false;
            deviceOrientation = DeviceOrientation.Portrait;
            location = new LocationService();
        }

        static Input() { Reset(); }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        static bool Landscape { get { return orientation == ScreenOrientation.LandscapeLeft || orientation == ScreenOrientation.LandscapeRight; } }
        /// <summary>
        /// These are fixed sizes that swap with orientation; Unity reports the size of the actual
        /// display.
        /// </summary>
        public static int width { get { return Landscape ? 1920 : 1080; } }
        public static int height { get { return Landscape ? 1080 : 1920; } }
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    /// <summary>Answers from this machine; the supports flags are false unless the host sets them.</summary>
    public static class SystemInfo
    {
        public static string deviceModel { get { return Environment.MachineName; } }
        /// <summary>
        /// This is a fixed value here, whereas Unity reports the running device's kind, such as
        /// Handheld on a phone.
        /// </summary>
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = System.IO.File.Exists("/etc/machine-id") ? System.IO.File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(id))).ToLowerInvariant();
            }
        }
        public static bool supportsAccelerometer { get; set; }
        public static bool supportsGyroscope { get; set; }
        public static bool supportsLocationService { get; set; }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>A real HTTP GET, or a form POST, sent in the background; requests go out one after another.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static readonly object queueLock = new object();
        static Task queue = Task.CompletedTask;
        readonly Task task;

        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            lock (queueLock) task = queue = queue.ContinueWith(_ => Send(url, form)).Unwrap();
        }

        async Task Send(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage reply = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                text = await reply.Content.ReadAsStringAsync();
                if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (Exception e)
            {
                text = "";
                error = e.Message;
            }
        }
    }
}

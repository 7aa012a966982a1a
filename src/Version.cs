using UnityEngine;

/// <summary>
/// A snapshot of SystemInfo values, read once when GetDeviceInfo runs.
/// </summary>
public class DeviceInfo
{
    // Manufacturer / Version
    public string Model;
    public DeviceType Type;

    // Identifying You
    public string UniqueID;

    // Operating System Information
    public string OperatingSystem;

    // Device Capabilities
    public bool SupportsAccelerometer;
    public bool SupportsGyroscope;
    public bool SupportsLocationService;

    // Use this to instantiate the class and fetch the necessary info.
    public static DeviceInfo GetDeviceInfo()
    {
        DeviceInfo info = new DeviceInfo()
        {
            Model = SystemInfo.deviceModel,
            Type = SystemInfo.deviceType,
            UniqueID = SystemInfo.deviceUniqueIdentifier,
            OperatingSystem = SystemInfo.operatingSystem,
            SupportsAccelerometer = SystemInfo.supportsAccelerometer,
            SupportsGyroscope = SystemInfo.supportsGyroscope,
            SupportsLocationService = SystemInfo.supportsLocationService,
        };

        return info;
    }

    public override string ToString()
    {
        // {0} is filled with "\n", so each field appears on its own line.
        return string.Format(@"---Device Info---{0}Model: {1}{0}Type: {2}{0}UniqueID: {3}{0}OS: {4}{0}Supports Accelerometer: {5}{0}Supports Gyroscope: {6}{0}Supports Location Service: {7}", "\n", Model, Type, UniqueID, OperatingSystem, SupportsAccelerometer, SupportsGyroscope, SupportsLocationService);
    }
}

public static class CurrentAppVersion
{
    // Change this version to whatever version number you want to check against.
    public static readonly string version = @"1.1.8";
}

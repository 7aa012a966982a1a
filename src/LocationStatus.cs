/// <summary>
/// Four location outcomes; the default value (zero) is UnableToDetermineDeviceLocation, not Ok.
/// </summary>
public enum LocationStatus
{
	UnableToDetermineDeviceLocation,
	NotEnabledByUser,
	TimedOut,
	Ok
}

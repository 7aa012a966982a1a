using UnityEngine;
using System;

[System.Serializable]
public struct Location {
	public string Name;

	public LatLon LatLon;

	/// <summary>
	/// The float arguments are widened to double in LatLon.
	/// </summary>
	public Location (string name, float latitude, float longitude)
	{
		Name = name;
		LatLon = new LatLon (latitude, longitude);
	}
}

/// <summary>
/// LatLon coordinate system.
/// </summary>
[System.Serializable]
public struct LatLon {

	public double Latitude;
	public double Longtitude;

	public LatLon (double latitude, double longtitude)
	{
		Latitude = latitude;
		Longtitude = longtitude;
	}

}

/// <summary>
/// Geolocation class.
/// </summary>
public class Geolocation
{
	/// <summary>
	/// This is a spherical Earth radius, so results are in kilometres.
	/// </summary>
	private const double EARTH_RADIUS_KM = 6371;

	public Geolocation ()
	{
	}

	private static double ToRad (double input)
	{
		return input * (Math.PI / 180.0);
	}

	/// <summary>
	/// Gets the distance between point1 and point2.
	/// 
	/// This function implements the haversine formula.
	/// </summary>
	/// <returns>The km. distance.</returns>
	public static double GetDistanceKM(LatLon point1, LatLon point2)
	{
		double radLat1 = ToRad (point1.Latitude);
		double radLat2 = ToRad (point2.Latitude);

		double deltaLat = ToRad (point2.Latitude - point1.Latitude);
		double deltaLon = ToRad (point2.Longtitude - point1.Longtitude);

		// a is the haversine of the central angle and lies between 0 and 1 for valid coordinates.
		double a = Math.Pow(Math.Sin(deltaLat / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(deltaLon / 2), 2);
		// c is the central angle in radians. For two points 1 degree of latitude apart on one
		// meridian, c is about 0.01745, which gives about 111.2 km.
		double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));

		double distance = EARTH_RADIUS_KM * c;

		return distance;
	}
}

/*
 * Tracking event data; position and rotation are optional.
 */
using System;
using UnityEngine;

public class TrackingEventArgs : EventArgs
{
    public string TrackableName { get; set; }
    public Vector3? Position { get; set; }
    public Quaternion? Rotation { get; set; }
}

// Stand-in of the Vuforia AR SDK: trackable behaviours whose status the host changes, the event
// handler interface, the abstract behaviours of the SDK's components, and the camera's focus mode.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, UNKNOWN, UNDEFINED, DETECTED, TRACKED, EXTENDED_TRACKED }

        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        public string TrackableName { get; set; }
        public Status CurrentStatus { get; private set; }

        /// <summary>Registers the handler and tells it the current status, so content starts hidden until found.</summary>
        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            handlers.Add(handler);
            handler.OnTrackableStateChanged(CurrentStatus, CurrentStatus);
        }

        /// <summary>Host-facing: the camera finds or loses this target.</summary>
        public void SetStatus(Status status)
        {
            Status previous = CurrentStatus;
            CurrentStatus = status;
            foreach (ITrackableEventHandler handler in handlers.ToArray())
                handler.OnTrackableStateChanged(previous, status);
        }
    }

    public class DataSetTrackableBehaviour : TrackableBehaviour { }
    public abstract class ImageTargetAbstractBehaviour : DataSetTrackableBehaviour { }
    public abstract class CylinderTargetAbstractBehaviour : DataSetTrackableBehaviour { }
    public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }
    public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
    public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour { }

    public class CameraDevice
    {
        public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO, FOCUS_MODE_INFINITY, FOCUS_MODE_MACRO }

        public static CameraDevice Instance { get; } = new CameraDevice();
        /// <summary>Host-facing: whether this camera has continuous autofocus.</summary>
        public bool SupportsContinuousAutofocus = true;
        public FocusMode CurrentFocusMode { get; private set; }

        public bool SetFocusMode(FocusMode mode)
        {
            if (mode == FocusMode.FOCUS_MODE_CONTINUOUSAUTO && !SupportsContinuousAutofocus) return false;
            CurrentFocusMode = mode;
            return true;
        }
    }
}

// Stand-in for the Vuforia AR engine, written from the calls in src/. There is no camera image:
// the start reports a target found or lost (ReportStatus), and the camera device only keeps its
// focus mode.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public abstract class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        string trackableName;

        public Status CurrentStatus { get; private set; }

        /// <summary>The name of the target in its database; the object's name unless set.</summary>
        public string TrackableName
        {
            get { return trackableName ?? name; }
            set { trackableName = value; }
        }

        /// <summary>The handler is told the current status at once, NOT_FOUND at first.</summary>
        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            handlers.Add(handler);
            handler.OnTrackableStateChanged(CurrentStatus, CurrentStatus);
        }

        /// <summary>What the tracker saw: every registered handler is told.</summary>
        public void ReportStatus(Status newStatus)
        {
            Status previous = CurrentStatus;
            CurrentStatus = newStatus;
            foreach (ITrackableEventHandler handler in handlers.ToList())
            {
                try { handler.OnTrackableStateChanged(previous, newStatus); }
                catch (Exception e) { Engine.LogException(e, handler, "OnTrackableStateChanged"); }
            }
        }
    }

    public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
    public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
    public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }
    public abstract class DeviceTrackerAbstractBehaviour : MonoBehaviour { }
    public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour { }
    public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
    public abstract class DigitalEyewearAbstractBehaviour : MonoBehaviour { }

    public class CameraDevice
    {
        public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO, FOCUS_MODE_INFINITY, FOCUS_MODE_MACRO }

        public static CameraDevice Instance { get; } = new CameraDevice();

        /// <summary>The modes this camera accepts: those named in CAMERA_FOCUS_MODES (comma-separated), else all.</summary>
        public FocusMode[] SupportedModes = (Environment.GetEnvironmentVariable("CAMERA_FOCUS_MODES") ?? string.Join(",", Enum.GetNames(typeof(FocusMode))))
            .Split(',', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<FocusMode>).ToArray();

        public FocusMode CurrentMode { get; private set; } = FocusMode.FOCUS_MODE_NORMAL;

        public bool SetFocusMode(FocusMode mode)
        {
            if (!SupportedModes.Contains(mode))
            {
                Console.WriteLine("[camera] focus mode " + mode + " is not supported");
                return false;
            }
            CurrentMode = mode;
            Console.WriteLine("[camera] focus mode " + mode);
            return true;
        }
    }
}

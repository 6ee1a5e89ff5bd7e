/*
 * Starts the slot machine whenever the image target on this object is detected or tracked. Start
 * registers with the TrackableBehaviour on the same object, and Vuforia then calls
 * OnTrackableStateChanged on each status change. Losing the target does nothing here.
 */
using UnityEngine;
using Vuforia;
public class TragaperrasOnFocusEvent : MonoBehaviour, ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES

    private TrackableBehaviour mTrackableBehaviour;
    #endregion // PRIVATE_MEMBER_VARIABLES
    public GameObject TragaPerras;
    #region UNTIY_MONOBEHAVIOUR_METHODS

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // Without a TrackableBehaviour on this object no registration happens, so this script
        // never starts the machine.
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    #endregion // UNTIY_MONOBEHAVIOUR_METHODS



    #region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Each change into any of the three found states starts the machine, so DETECTED followed
        // by TRACKED calls StartMachine twice.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            // TragaPerras must carry a SlotMachineProgram.
            TragaPerras.GetComponent<SlotMachineProgram>().StartMachine();
        }
    }

    #endregion // PUBLIC_METHODS
}

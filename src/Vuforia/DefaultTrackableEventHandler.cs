/*
 * Shows or hides a tracked object's children as Vuforia reports its tracking state. On start, it
 * registers with the TrackableBehaviour on the same GameObject. Each state change maps DETECTED,
 * TRACKED and EXTENDED_TRACKED to found and every other state to lost. Found enables all child
 * renderers and colliders. Lost disables them and also stops a PlaySoundOnAnimation on this object
 * if one exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Vuforia
{
/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES
 
    /// <summary>
    /// Set in Start. If the GameObject has no TrackableBehaviour, this stays null and the handler
    /// is never registered.
    /// </summary>
    private TrackableBehaviour mTrackableBehaviour;
 
    #endregion // PRIVATE_MEMBER_VARIABLES
 
 
 
    #region UNTIY_MONOBEHAVIOUR_METHODS
    
    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // Unity's truth test, so registration happens only when a live TrackableBehaviour is
        // present.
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
        // Extended tracking counts as found, so the content stays shown while Vuforia still
        // estimates the target's pose.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }

    #endregion // PUBLIC_METHODS




    #region PRIVATE_METHODS


    private void OnTrackingFound()
    {
        // Passing true includes inactive children, so their components are already in the right
        // state if those children are activated later.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Enable rendering:
        foreach (Renderer component in rendererComponents)
            component.enabled = true;

        // Enable colliders:
        foreach (Collider component in colliderComponents)
            component.enabled = true;

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }


    private void OnTrackingLost()
    {
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Disable rendering:
        foreach (Renderer component in rendererComponents)
            component.enabled = false;

        // Disable colliders:
        foreach (Collider component in colliderComponents)
            component.enabled = false;

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");

		// Only if this GameObject has a PlaySoundOnAnimation: clear its focused flag first, then
		// call UnfocusedStop.
		if (this.GetComponent<PlaySoundOnAnimation> () != null) { 
			this.GetComponent<PlaySoundOnAnimation> ().focused = false;
			this.GetComponent<PlaySoundOnAnimation> ().UnfocusedStop(); 

		}



    }

	#endregion // PRIVATE_METHODS
}
}

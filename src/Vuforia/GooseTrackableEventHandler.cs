/*
 * Shows or hides a scanned target's content as Vuforia tracking comes and goes. Start registers
 * with the TrackableBehaviour on this object. Each status change counts as found for detected,
 * tracked or extended tracked, and as lost for anything else. On found it enables every renderer
 * and collider beneath, including those on inactive children, enables the linked handler and fires
 * the Talk trigger half a second later. On lost it disables them, cancels a pending Talk and sets
 * Idle.
 */
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    /// </summary>
    public class GooseTrackableEventHandler : MonoBehaviour,
                                                    ITrackableEventHandler
    {
        #region PRIVATE_MEMBER_VARIABLES

        private TrackableBehaviour mTrackableBehaviour;
        /// <summary>
        /// Enabled and disabled with the target. Enabling it from disabled runs its OnEnable, which
        /// for the base PosadaHandler hides its panel again.
        /// </summary>
        public PosadaHandler handler;
        /// <summary>
        /// Must be assigned, because both the found and the lost paths set triggers on it.
        /// </summary>
        public Animator anim;
        #endregion // PRIVATE_MEMBER_VARIABLES

        #region UNTIY_MONOBEHAVIOUR_METHODS

        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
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
            // Any other status runs the lost path, not only a status reached after tracking.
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
            // The true argument includes components on inactive children, so those are switched on
            // as well.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Enable rendering:
            foreach (Renderer component in rendererComponents)
                component.enabled = true;

            // Enable colliders:
            foreach (Collider component in colliderComponents)
                component.enabled = true;

            // The handler is optional; when unset, only renderers, colliders and the animation
            // change.
            if (handler != null) {
                handler.enabled = true;
            }
            

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
            // Each found transition schedules its own call, so DETECTED followed by TRACKED can
            // fire Talk twice; only the lost path cancels pending calls.
            Invoke("startAnimation", 0.5f);
        }
        
        public void startAnimation()
        {
            // The animator's controller must define a Talk trigger.
            anim.SetTrigger("Talk");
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

            if (handler != null)
            {
                handler.enabled = false;
            }
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
			// A Talk still pending from the detection is cancelled.
			CancelInvoke("startAnimation");
			// Idle is set after the cancel, so a Talk that already fired is still followed by
			// Idle.
			anim.SetTrigger("Idle");
        }

        #endregion // PRIVATE_METHODS
    }
}

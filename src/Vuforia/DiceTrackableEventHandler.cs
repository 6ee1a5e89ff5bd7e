/*
 * Shows or hides everything under a Vuforia target as the target gains or loses tracking.
 * DETECTED, TRACKED and EXTENDED_TRACKED count as found: child renderers and colliders are
 * enabled, the PosadaHandler is enabled, and a dice reset is scheduled 0.15 seconds later. Any
 * other status disables the same renderers and colliders, disables the handler and stops the dice
 * physics.
 */
using UnityEngine;

namespace Vuforia
{

    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    /// </summary>
    public class DiceTrackableEventHandler : MonoBehaviour,ITrackableEventHandler
    {
        #region PRIVATE_MEMBER_VARIABLES

        private TrackableBehaviour mTrackableBehaviour;

        public PosadaHandler handler;

        /// <summary>
        /// Used with no null check in both startAnimation and OnTrackingLost, so it has to be
        /// assigned.
        /// </summary>
        public ThrowDices dices;

        #endregion // PRIVATE_MEMBER_VARIABLES



        #region UNTIY_MONOBEHAVIOUR_METHODS

        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // Without a TrackableBehaviour on this object, the handler is never registered here.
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
            // Passing true includes components on inactive children, so objects that are
            // deactivated in the hierarchy still get their enabled flag set.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Enable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = true;
            }

            // Enable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = true;
            }
		
			// Empezamos a llamar al script
			if(handler != null){
				handler.enabled = true;
			}

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
           
                // Invoke finds the method by its name, so renaming startAnimation stops the reset
                // without any error.
                Invoke("startAnimation", 0.15f);
        }

        

        public void startAnimation()
        {
           dices.reset();
        }
        private void OnTrackingLost()
        {
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Disable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }

            // Disable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }
		
			// Evitamos que el script se llame
			if(handler != null){
				handler.enabled = false;
			}

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
            // A reset still pending from the detection is cancelled.
            CancelInvoke("startAnimation");
          // This runs after CancelInvoke, so a loss within 0.15 seconds of detection leaves the
          // dice stopped with no reset to follow.
          dices.stopPhysics();
        }

        #endregion // PRIVATE_METHODS
    }
}

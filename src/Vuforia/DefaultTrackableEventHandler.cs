/*
 * Shows or hides a target's content as Vuforia reports tracking changes, and keeps TrackerInfo
 * told of the target's name, pose and loss. Start finds the TrackableBehaviour on the same
 * GameObject, registers this handler with it and announces the name to TrackerInfo. After that,
 * OnTrackableStateChanged sends each status to OnTrackingFound or OnTrackingLost. Found turns on
 * child renderers, colliders and to_show, starts a repeating pose report and runs track_on_func.
 * Lost turns the same things off, stops the report, tells TrackerInfo, and runs track_off_func.
 */
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    /// </summary>
    public class DefaultTrackableEventHandler : MonoBehaviour,
                                                ITrackableEventHandler
    {
        #region PRIVATE_MEMBER_VARIABLES
 
        /// <summary>
        /// Set once in Start; stays null if the GameObject has no TrackableBehaviour, and in that
        /// case no state changes are ever delivered here.
        /// </summary>
        private TrackableBehaviour mTrackableBehaviour;

		/// <summary>
		/// Extra objects to show on found and hide on lost; the loops assume the array and every
		/// entry are non-null.
		/// </summary>
		public GameObject[] to_show;
		/// <summary>
		/// Optional callbacks run last in the found and lost paths, after the visuals change; null
		/// means none, and the returned bool is ignored.
		/// </summary>
		public System.Func<bool> track_on_func = null;
		public System.Func<bool> track_off_func = null;
        #endregion // PRIVATE_MEMBER_VARIABLES



        #region UNTIY_MONOBEHAVIOUR_METHODS

        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // Unity's bool conversion on the component, so a missing or destroyed
            // TrackableBehaviour skips both registration and the TrackerInfo announcement.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
                TrackerInfo.Instance.OnAddTrackable(mTrackableBehaviour.TrackableName);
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
            // All three statuses count as visible, so an EXTENDED_TRACKED target keeps its content
            // shown; every other status, whatever the previous one was, takes the lost path.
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
            // The true argument includes inactive descendants and this object itself, so their
            // components are enabled too and will render once those objects are activated.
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

			foreach (GameObject obj in to_show){
				obj.SetActive(true);
			}

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");

            // Repeats at TrackerInfo's update period until OnTrackingLost cancels it; a repeat
            // left from an earlier found state is cancelled first, so only one runs.
            CancelInvoke("OnTrackingFoundWithTransform");
            // UpdatePeriod is read only here, so a later change to it takes effect at the next
            // found event.
            InvokeRepeating("OnTrackingFoundWithTransform",
                            0.0f, // no initial delay
                            TrackerInfo.Instance.UpdatePeriod);

			if(track_on_func != null){	
				track_on_func();
			}

        }


        /// <summary>
        /// Reports the card's pose to TrackerInfo; repeated by OnTrackingFound while tracked.
        /// </summary>
        private void OnTrackingFoundWithTransform()
        {
            TrackerInfo.Instance.OnTrackableFound(mTrackableBehaviour.TrackableName, transform.position, transform.rotation);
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

			foreach (GameObject obj in to_show){
				obj.SetActive(false);
			}

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");

            // Stopping the repeat before OnTrackableLost means no pose report reaches TrackerInfo
            // after the loss report.
            CancelInvoke("OnTrackingFoundWithTransform");

            // Inform TrackerInfo that the trackable has been lost
            if (TrackerInfo.Instance != null && mTrackableBehaviour != null)
            {
                TrackerInfo.Instance.OnTrackableLost(mTrackableBehaviour.TrackableName);
            }
			if(track_off_func != null){	
				track_off_func();
			}

        }

        #endregion // PRIVATE_METHODS
    }
}

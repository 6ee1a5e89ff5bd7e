/*
 * Concrete Vuforia digital eyewear component with a lazily cached singleton accessor. Instance
 * searches the scene on first access and stores the result in mDigitalEyewearBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class DigitalEyewearBehaviour : DigitalEyewearAbstractBehaviour
    {
        #region PUBLIC_MEMBER_VARIABLES

        /// <summary>
        /// Returns the DigitalEyewearBehaviour singleton reference
        /// </summary>
        public static DigitalEyewearBehaviour Instance
        {
            get
            {
                // The scene is searched again while none is found, and after the cached component
                // is destroyed, because Unity's == null is then true.
                if (mDigitalEyewearBehaviour == null)
                {
                    mDigitalEyewearBehaviour = FindObjectOfType<DigitalEyewearBehaviour>();
                }
                return mDigitalEyewearBehaviour;
            }
        }


        #endregion // PUBLIC_MEMBER_VARIABLES


        #region PRIVATE_MEMBER_VARIABLES

        static DigitalEyewearBehaviour mDigitalEyewearBehaviour = null;

        #endregion // PRIVATE_MEMBER_VARIABLES
    }
}

/*
 * Concrete Vuforia component that adds nothing to DeviceTrackerAbstractBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class DeviceTrackerBehaviour : DeviceTrackerAbstractBehaviour
    {

    }
}

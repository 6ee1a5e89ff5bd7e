/*
 * Concrete Vuforia component that adds nothing to BackgroundPlaneAbstractBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class BackgroundPlaneBehaviour : BackgroundPlaneAbstractBehaviour
    {

    }
}

/*
 * Concrete Vuforia component that adds nothing to CylinderTargetAbstractBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
    {
    }
}

/*
 * Concrete Vuforia component that adds nothing to ImageTargetAbstractBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class ImageTargetBehaviour : ImageTargetAbstractBehaviour
    {
    }
}

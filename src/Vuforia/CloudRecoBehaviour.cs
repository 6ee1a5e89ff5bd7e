/*
 * Concrete Vuforia component that adds nothing to CloudRecoAbstractBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class CloudRecoBehaviour : CloudRecoAbstractBehaviour
    {
    }
}

/*
 * Concrete Vuforia component that adds nothing to HideExcessAreaAbstractBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class HideExcessAreaBehaviour : HideExcessAreaAbstractBehaviour
    {
    }
}

/*
 * Concrete scene component for CylinderTargetAbstractBehaviour, inheriting everything unchanged.
 */
using UnityEngine;

namespace Vuforia
{
    public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
    {
    }
}

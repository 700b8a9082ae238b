/*
 * Concrete scene component for BackgroundPlaneAbstractBehaviour, inheriting everything unchanged.
 */
using UnityEngine;

namespace Vuforia
{
    public class BackgroundPlaneBehaviour : BackgroundPlaneAbstractBehaviour {
    }
}

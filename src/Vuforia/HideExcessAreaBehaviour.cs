/*
 * Concrete scene component for HideExcessAreaAbstractBehaviour, inheriting everything unchanged.
 */
using UnityEngine;

namespace Vuforia
{
    public class HideExcessAreaBehaviour : HideExcessAreaAbstractBehaviour
    {
    }
}

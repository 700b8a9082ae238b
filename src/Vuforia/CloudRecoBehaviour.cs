/*
 * Concrete scene component for CloudRecoAbstractBehaviour, inheriting everything unchanged.
 */
using UnityEngine;

namespace Vuforia
{
    public class CloudRecoBehaviour : CloudRecoAbstractBehaviour {
    }
}

/*
 * Concrete scene component for ImageTargetAbstractBehaviour, inheriting everything unchanged.
 */
using UnityEngine;

namespace Vuforia
{
    public class ImageTargetBehaviour : ImageTargetAbstractBehaviour {
    }
}

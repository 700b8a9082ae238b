// Stand-in for the Vuforia AR SDK, which can't be had here (nor its camera): the factory the
// starter installs and the five abstract behaviours of src/Vuforia, as empty MonoBehaviours.
using System;
using UnityEngine;

namespace Vuforia
{
    [AttributeUsage(AttributeTargets.Method)]
    public class FactorySetter : Attribute { }

    public interface IBehaviourComponentFactory { }

    public static class BehaviourComponentFactory
    {
        public static IBehaviourComponentFactory Instance { get; set; }
    }

    public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory { }

    public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }

    public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }

    public abstract class CylinderTargetAbstractBehaviour : MonoBehaviour { }

    public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour { }

    public abstract class ImageTargetAbstractBehaviour : MonoBehaviour { }
}

/*
 * On Awake, uses reflection to find this component's own methods tagged FactorySetter and calls
 * each one. The only tagged method installs a VuforiaBehaviourComponentFactory as the shared
 * BehaviourComponentFactory.Instance, so this setup happens when the component wakes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Vuforia
{
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        #region PUBLIC_METHODS

        void Awake()
        {
            // [FactorySetter] should be used to tag methods that will initialize
            // IBehaviourComponentFactory.Instance
            var methods = GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).ToList();
            methods.AddRange(GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            foreach (var methodInfo in methods)
            {
                var attributes = methodInfo.GetCustomAttributes(true);
                foreach (var attribute in attributes)
                {
                    if (attribute is FactorySetter)
                    {
                        // Binding to Action needs a parameterless void method; a tagged method
                        // with any other signature makes CreateDelegate throw rather than return
                        // null.
                        var factorySetter = Delegate.CreateDelegate(typeof(Action), this, methodInfo) as Action;
                        if (factorySetter != null)
                            factorySetter();
                    }
                }
            }
        }


        #endregion // PUBLIC_METHODS



        #region PRIVATE_METHODS

        /// <summary>
        /// Make sure the Factory is set so classes can use it to instantiate themselves ( Type::CreateInstance )
        /// This should only be called once per session
        /// </summary>
        [FactorySetter]
        void SetBehaviourComponentFactory()
        {
            Debug.Log("Setting BehaviourComponentFactory");
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }
        
        #endregion // PRIVATE_METHODS
    }
}

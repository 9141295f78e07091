/*
 * Base component that passes its enable and disable callbacks to Initializer and exposes
 * initialization hooks through IInitializingBehaviour. Unity's OnEnable and OnDisable are
 * forwarded, and the Initializer runs AwakeEx as a custom coroutine and later calls OnEnableEx and
 * OnDisableEx; subclasses override those hooks instead. The service helpers fetch dependencies
 * through Injection and return yields that wait until those dependencies finish their own
 * initialization.
 */
using UnityEngine;
using System.Collections;
using TordeRel.Coroutines.CustomCoroutines;
using System;
using System.Collections.Generic;

namespace TordeRel
{
    public class InitializationBehaviour : MonoBehaviour, ICustomCoroutineBehaviour, IInitializingBehaviour
    {
        #region ICustomCoroutineBehaviour implementation

        /// <summary>
        /// Starts as an empty lambda, so OnDisable can invoke it without a null check.
        /// </summary>
        private EventHandler _Coroutine_OnDisabled = (s, e) => { };
        event EventHandler ICustomCoroutineBehaviour.OnDisabled
        {
            add { _Coroutine_OnDisabled += value; }
            remove { _Coroutine_OnDisabled -= value; }
        }

        #endregion

        #region IInitializingBehaviour implementation

        Initialized IInitializingBehaviour.Initialized { get; set; }
        InitializationState IInitializingBehaviour.InitializationState { get; set; }
        /// <summary>
        /// Lets Initializer switch the component off while initialization is pending and back on
        /// when it is done.
        /// </summary>
        bool IInitializingBehaviour.IsEnabled { set { enabled = value; } }
        IEnumerable IInitializingBehaviour.AwakeEx() { return AwakeEx(); }
        void IInitializingBehaviour.OnEnableEx() { OnEnableEx(); }
        void IInitializingBehaviour.OnDisableEx() { OnDisableEx(); }

        #endregion

        [Obsolete("Use OnEnableEx!")]
        protected void OnEnable() { Initializer.NotifyEnabled(this); }

        [Obsolete("Use OnDisableEx!")]
        protected void OnDisable() { Initializer.NotifyDisabled(this); _Coroutine_OnDisabled(this, EventArgs.Empty); }

        /// <summary>
        /// The default AwakeEx returns this shared empty sequence, so subclasses without setup
        /// steps allocate nothing.
        /// </summary>
        private static readonly object[] _AwakeEx = new object[0];
        protected virtual IEnumerable AwakeEx() { return _AwakeEx; }
        protected virtual void OnEnableEx() { }
        protected virtual void OnDisableEx() { }

        public CoroutineHandle StartCoroutine(IEnumerable coroutine)
        {
            return CustomCoroutine.StartCustomCoroutine(this, coroutine);
        }

        [Obsolete("Return type should be IEnumerable")]
        public CoroutineHandle StartCoroutine(IEnumerator coroutine)
        {
            return CustomCoroutine.StartCustomCoroutine(this, coroutine);
        }
        
        protected ICustomYield WaitAll(params ICustomYield[] yields)
        {
            return new WaitAllYieldInstruction(yields);
        }

        protected ICustomYield GetService<T>(out T field, string name = null)
        {
            var result = TryGetService<T>(out field, name);
            // Logs when nothing was found; in that case the returned yield is
            // CustomCoroutine.Continue, so the caller carries on with a null field.
            if (field == null) Debug.LogError("Could not inject " + typeof(T).Quoted() + " into " + this.Quoted(), this);
            return result;
        }

        protected ICustomYield TryGetService<T>(out T field, string name = null)
        {
            field = Injection.Get<T>(this, name);
            // If the found service is itself an IInitializingBehaviour, the caller waits until it
            // finishes initializing; any other result continues at once.
            return field == null ? CustomCoroutine.Continue : YieldWhenInitialized(field);
        }

        protected T GetService<T>(string name = null)
        {
            return Injection.Get<T>(this, name);
        }

        protected ICustomYield WaitForService<T>(string name = null)
        {
            T service;
            return GetService(out service, name); // doesn't need to be field
        }

        public static ICustomYield YieldWhenInitialized(object obj)
        {
            if (obj is IInitializingBehaviour)
            {
                var instruction = new CustomYieldInstruction();
                (obj as IInitializingBehaviour).WhenInitialized(x => instruction.Complete());
                return instruction;
            }
            return CustomCoroutine.Continue;            
        }
    }
}

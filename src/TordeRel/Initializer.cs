/*
 * Controls when IInitializingBehaviour objects initialize and whether they stay enabled meanwhile.
 * NotifyEnabled moves an object from NotInitialized to Initializing and schedules Initialize.
 * Initialize runs AwakeEx as a custom coroutine on the static Instance, then marks the object
 * Initialized and re-enables it. Lock hands out pooled disposables that count nesting; while any
 * of them is undisposed, scheduled initializations are queued, and they run in order once the
 * count returns to zero.
 */
using UnityEngine;
using System.Collections;
using TordeRel.Coroutines.CustomCoroutines;
using System;
using System.Collections.Generic;

namespace TordeRel
{
    public class Initializer : MonoBehaviour
    {
        public Initializer()
        {
            // Each constructed Initializer replaces the static Instance, which every
            // initialization coroutine runs on.
            Instance = this;
        }

        private static Initializer Instance;

        #region Initialization

        #region AutoUnlock

        private class AutoUnlock : IDisposable
        {
            void IDisposable.Dispose()
            {
                // The flag makes a second Dispose do nothing, so each Lock is undone at most once
                // and its object enters the pool once.
                if (!Disposed)
                {
                    Disposed = true;
                    Unlock();
                    _AutoUnlockPool.Enqueue(this);
                }
            }

            public bool Disposed;
        }

        #endregion

        private static readonly Queue<AutoUnlock> _AutoUnlockPool = new Queue<AutoUnlock>(64);
        private static readonly List<Action> _UnlockedSubscriptions = new List<Action>();
        private static int _LockCount = 0;

        public static void NotifyEnabled(IInitializingBehaviour obj)
        {
            if (Instance == null) throw new InvalidOperationException("Initializer is not in scene");
            switch (obj.InitializationState)
            {
                case InitializationState.NotInitialized:
                    obj.InitializationState = InitializationState.Initializing;

                    WhenUnlocked(() =>
                    {
                        CustomCoroutine.StartCustomCoroutine(Instance, Initialize(obj));
                    });

                    // If the state is already Initialized here, the scheduled coroutine completed
                    // during this call and the hook runs now. Otherwise the component is disabled
                    // until Initialize sets IsEnabled back to true, which makes Unity call
                    // OnEnable again and reach the Initialized case.
                    if (obj.InitializationState != InitializationState.Initialized)
                    {
                        obj.IsEnabled = false;
                    }
                    else
                    {
                        obj.OnEnableEx();
                    }
                    break;
                case InitializationState.Initializing:
                    obj.IsEnabled = false;
                    break;
                case InitializationState.Initialized:
                    obj.OnEnableEx();
                    break;
                case InitializationState.Error:
                    obj.IsEnabled = false;
                    break;
            }
        }

        public static void NotifyDisabled(IInitializingBehaviour obj)
        {
            switch (obj.InitializationState)
            {
                // Only initialized objects get OnDisableEx, so the disabling done while
                // Initializing does not reach subclass hooks.
                case InitializationState.Initialized:
                    obj.OnDisableEx();
                    break;
            }
        }

        private static IEnumerable Initialize(IInitializingBehaviour obj)
        {
            yield return obj.AwakeEx();
            obj.InitializationState = InitializationState.Initialized;
            obj.IsEnabled = true;
            var handler = obj.Initialized;
            if (handler != null) handler.Invoke(obj);
            // Clearing the delegate after invoking it makes each Initialized callback run once.
            obj.Initialized = null;
        }

        public static IDisposable Lock()
        {
            _LockCount++;

            if (_AutoUnlockPool.Count > 0)
            {
                var result = _AutoUnlockPool.Dequeue();
                result.Disposed = false;
                return result;
            }

            return new AutoUnlock();
        }

        private static void WhenUnlocked(Action action)
        {
            if (_LockCount <= 0)
            {
                action();
            }
            else
            {
                _UnlockedSubscriptions.Add(action);
            }
        }

        private static void Unlock()
        {
            _LockCount--;
            if (_LockCount < 0)
            {
                _LockCount = 0;
                throw new InvalidOperationException("Tried to unlock initialisation, but it wasn't locked.");
            }

            if (_LockCount == 0)
            {
                // Count is re-read on each pass; queued actions run in the order they were added,
                // and then the list is emptied from the end.
                for (int i = 0; i < _UnlockedSubscriptions.Count; i++)
                {
                    _UnlockedSubscriptions[i]();
                }

                while (_UnlockedSubscriptions.Count > 0)
                {
                    _UnlockedSubscriptions.RemoveAt(_UnlockedSubscriptions.Count - 1);
                }
            }
        }

        #endregion
    }
}

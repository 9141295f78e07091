/*
 * Resolves a dependency for a component by walking from its transform up through each parent. If
 * nothing matches there, it falls back to globally registered INamedServiceProvider instances in
 * registration order, and returns null if none answers. At each level, provider components are
 * asked first and components of the requested type second, so a nearer level wins over an
 * ancestor. A given name is matched against provider names, InjectionNameSelector results or
 * GameObject names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace TordeRel
{
    public static class Injection
    {
        private static readonly List<INamedServiceProvider> _NamedServiceProviders = new List<INamedServiceProvider>();
        /// <summary>
        /// Built once from every loaded assembly: each concrete, non-generic InjectionNameSelector
        /// subtype is created with its parameterless constructor.
        /// </summary>
        private static readonly InjectionNameSelector[] _NameSelectors = AppDomain.CurrentDomain
            .GetAssemblies().SelectMany(x => x.GetTypes())
            .Where(t => typeof(InjectionNameSelector).IsAssignableFrom(t))
            .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition)
            .Select(t => (InjectionNameSelector)Activator.CreateInstance(t)).ToArray();

        public static void AddGlobalNamedServiceProvider(INamedServiceProvider provider)
        {
			_NamedServiceProviders.Add(provider);
        }

        public static void RemoveGlobalNamedServiceProvider(INamedServiceProvider provider)
        {
			_NamedServiceProviders.Remove(provider);
        }

		public static T Get<T>(Component baseComponent, string name = null)
		{
			return (T)Get(baseComponent, typeof(T), name);
		}

		public static object Get(Component baseComponent, Type type, string name = null)
		{
			return _Get(baseComponent.transform, type, name);
		}

		private static object _Get(Transform transform, Type type, string name)
		{
			while (transform != null)
			{
			    var allComponents = transform.GetComponents<Component>();

                for (int i = 0; i < allComponents.Length; i++)
                {
                    var serviceProvider = allComponents[i] as IServiceProvider;
                    if (serviceProvider != null)
                    {
                        // A null or empty name accepts any IServiceProvider; the service is
                        // returned only if it is non-null and assignable to the requested type.
                        if (string.IsNullOrEmpty(name) || serviceProvider.Name == name)
                        {
                            var service = serviceProvider.Service;
                            if (service != null && type.IsAssignableFrom(service.GetType()))
                            {
                                return service;
                            }                            
                        }
                    }

                    var gottenService = allComponents[i] as INamedServiceProvider;

                    if (gottenService != null)
                    {
                        var result = gottenService.GetService(type, name);

						if (result != null)
						{
							return result;
						}
                    }
                }

                // Old direct injection support
				for (int i = 0; i < allComponents.Length; i++)
				{
				    var component = allComponents[i];
					// This runs only after no provider on this level answered, so a provider on
					// the same GameObject beats a matching component there.
					if (component != null && type.IsAssignableFrom(component.GetType()) && HasName(component, name))
					{
						return component;
					}
				}

			    transform = transform.parent;
			}

            // Null entries in the global list are skipped.
            for (var i = 0; i < _NamedServiceProviders.Count; i++)
			{
                var namedServiceProvider = _NamedServiceProviders[i];
                if(namedServiceProvider == null) continue;
				var result = namedServiceProvider.GetService(type, name);
				if (result != null)
				{
					return result;
				}
			}

			return null;
		}

		private static bool HasName(Component component, string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return true;
			}

			var type = component.GetType();

            // The first selector whose SupportedTypes include the component's type and whose
            // GetName equals name decides a match. If no selector matches, the GameObject's name
            // is compared, so "Player" matches a GameObject named Player.
            for (int i = 0; i < _NameSelectors.Length; i++)
			{
                var nameSelector = _NameSelectors[i];
                if (nameSelector == null) continue;
				var nameSelectorSupported = false;
                for (int j = 0; j < nameSelector.SupportedTypes.Length; j++)
				{
                    if (nameSelector.SupportedTypes[j].IsAssignableFrom(type)) { nameSelectorSupported = true; break; }
				}

                if (nameSelectorSupported && _NameSelectors[i].GetName(component) == name)
				{
					return true;
				}
			}

			return component.gameObject.name == name;
		}
    }
}

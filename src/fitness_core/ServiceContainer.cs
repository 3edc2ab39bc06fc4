/*
 * Maps each type to a factory and a cached instance, both under one lock. Register stores or
 * replaces a factory and drops any cached instance. Resolve returns the cached instance, or builds
 * it with the factory on the first request. Resolve throws for a type with no factory, so every
 * type must be registered before it is first resolved.
 */
using System;
using System.Collections.Generic;

namespace fitness_core
{
	/// <summary>
	/// One lazily created instance per registered type; registering again replaces the instance.
	/// </summary>
	public static class ServiceContainer
	{
		private static object sLock = new object ();
		private static Dictionary<Type, Func<object>> sFactories = new Dictionary<Type, Func<object>> ();
		private static Dictionary<Type, object> sInstances = new Dictionary<Type, object> ();

		public static void Register<T>(Func<T> factory)
		{
			lock (sLock)
			{
				// Wrapping the typed factory lets all factories share one dictionary of
				// object-returning functions.
				sFactories[typeof(T)] = () => factory ();
				// The next Resolve builds a new instance from the new factory; references already
				// handed out keep the old one.
				sInstances.Remove (typeof(T));
			}
		}

		public static T Resolve<T>()
		{
			lock (sLock)
			{
				object instance;
				if (!sInstances.TryGetValue (typeof(T), out instance))
				{
					Func<object> factory;
					if (!sFactories.TryGetValue (typeof(T), out factory))
					{
						throw new InvalidOperationException ("No service registered for " + typeof(T).Name);
					}
					// The factory runs inside the lock. The lock is reentrant, so a constructor
					// that resolves other types on the same thread does not deadlock.
					instance = factory ();
					sInstances[typeof(T)] = instance;
				}
				return (T)instance;
			}
		}
	}
}

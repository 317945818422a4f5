// A small working replacement for Zenject, the dependency injection framework, which NuGet does not
// serve: only the members that this project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject
{
	public class InjectAttribute : Attribute
	{
	}

	public class DiContainer
	{
		private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

		public void BindInstance<TContract>(TContract instance) => instances[typeof(TContract)] = instance;

		// Calls each [Inject] method with the bound instances, matched by parameter type.
		public void Inject(object injectable)
		{
			foreach (MethodInfo method in injectable.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (method.IsDefined(typeof(InjectAttribute)))
				{
					method.Invoke(injectable, method.GetParameters().Select(parameter => instances[parameter.ParameterType]).ToArray());
				}
			}
		}
	}
}

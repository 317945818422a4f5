using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics.ComponentBasedModel
{
	// Put on each vehicle: hands itself to the vehicle's components, then starts and updates them.
	public class VehicleContainer : MonoBehaviour, IContainer
	{
		private BaseVehicleComponent[] components;

		public VehicleBase VehicleBase => GetComponent<VehicleBase>();

		public T GetVehicleComponent<T>()
		{
			return GetComponent<T>();
		}

		public T GetInteriorComponent<T>()
		{
			return GetVehicleComponent<T>();
		}

		private void Start()
		{
			components = GetComponents<BaseVehicleComponent>();
			foreach (BaseVehicleComponent component in components)
			{
				component.InjectDependencies(this);
			}
			foreach (BaseVehicleComponent component in components)
			{
				component.Init();
			}
		}

		private void Update()
		{
			foreach (BaseVehicleComponent component in components)
			{
				component.OnUpdate();
			}
		}
	}
}

using UnityEngine;

namespace VehicleDynamics.ComponentBasedModel
{
	public class BaseVehicleComponent : MonoBehaviour
	{
		public virtual void InjectDependencies(IContainer container)
		{
		}

		public virtual void Init()
		{
		}

		public virtual void OnUpdate()
		{
		}
	}
}

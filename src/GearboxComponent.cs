using UnityEngine;

namespace VehicleDynamics
{
	public class GearboxComponent : MonoBehaviour, IGearbox
	{
		[SerializeField]
		private GearboxAutomaticGear automaticGear;

		public GearboxAutomaticGear GetAutomaticMode()
		{
			return automaticGear;
		}
	}
}

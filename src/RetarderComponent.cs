using UnityEngine;

namespace VehicleDynamics
{
	public class RetarderComponent : MonoBehaviour, IRetarder
	{
		[SerializeField]
		private RetarderSettings settings;

		public bool HasSettings => settings != null;

		public float MaxTorque
		{
			get => settings.maxTorque;
			set => settings.maxTorque = value;
		}

		public float PeakTorque
		{
			get => settings.peakTorque;
			set => settings.peakTorque = value;
		}
	}
}

using System;

namespace VehicleDynamics
{
	[Serializable]
	public class RetarderSettings
	{
		public float maxTorque;

		public float peakTorque;
	}
}

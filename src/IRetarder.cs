namespace VehicleDynamics
{
	public interface IRetarder
	{
		bool HasSettings { get; }

		float MaxTorque { get; set; }

		float PeakTorque { get; set; }
	}
}

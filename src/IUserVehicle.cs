using VehicleDynamics.ComponentBasedModel;

namespace SimuZen.Vehicles
{
	public interface IUserVehicle
	{
		VehicleContainer Dynamics { get; }
	}
}

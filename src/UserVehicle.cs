using VehicleDynamics.ComponentBasedModel;

namespace SimuZen.Vehicles
{
	public class UserVehicle : IUserVehicle
	{
		public UserVehicle(VehicleContainer dynamics)
		{
			Dynamics = dynamics;
		}

		public VehicleContainer Dynamics { get; }
	}
}

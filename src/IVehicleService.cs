using System;
using System.Collections.Generic;
using SimuZen.Vehicles;

namespace SimuZen
{
	public interface IVehicleService : IEnumerable<IUserVehicle>
	{
		IUserVehicle MainVehicle { get; }

		void SubscribeVehicleReady(Action onVehicleReady);
	}
}

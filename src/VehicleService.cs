using System;
using System.Collections;
using System.Collections.Generic;
using SimuZen.Vehicles;

namespace SimuZen
{
	/// <summary>
	/// Holds the loaded vehicles; the first one is the main vehicle.
	/// </summary>
	public class VehicleService : IVehicleService
	{
		private readonly List<IUserVehicle> vehicles = new List<IUserVehicle>();

		private Action onVehicleReady;

		public IUserVehicle MainVehicle => vehicles[0];

		public void SubscribeVehicleReady(Action onVehicleReady)
		{
			this.onVehicleReady += onVehicleReady;
		}

		// A loaded vehicle is ready.
		public void AddVehicle(IUserVehicle vehicle)
		{
			vehicles.Add(vehicle);
			onVehicleReady?.Invoke();
		}

		public IEnumerator<IUserVehicle> GetEnumerator()
		{
			return vehicles.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}

/*
 * Checks how a truck's retarder torque and tire grip follow its cargo load. Each test builds a
 * truck with Program.Truck, registers it with the VehicleService, sets CargoManager.CurrentLoad
 * and reads back the retarder's MaxTorque and PeakTorque and each wheel's friction multiplier. The
 * instructor-mode and empty-payload checks expect 1000, 1500 and grip 1.
 */
using SimuZen;
using SimuZen.Vehicles;
using UnityEngine;
using VehicleDynamics;
using VehicleDynamics.ComponentBasedModel;
using VehiclePhysics;
using Xunit;

public class CargoTests
{
	private readonly VehicleService vehicles = new VehicleService();

	private GameObject truck;

	private void Ready() => vehicles.AddVehicle(new UserVehicle(truck.GetComponent<VehicleContainer>()));

	/// <summary>
	/// Assert.All passes on an empty array, so the grip check proves something only if the truck
	/// has wheels.
	/// </summary>
	private void AssertScaled(float maxTorque, float peakTorque, float friction)
	{
		IRetarder retarder = truck.GetComponent<IRetarder>();
		Assert.Equal(maxTorque, retarder.MaxTorque, 0.01f);
		Assert.Equal(peakTorque, retarder.PeakTorque, 0.01f);
		Assert.All(truck.GetComponent<VehicleBase>().tireFrictionMultiplier, wheel => Assert.Equal(friction, wheel, 0.0001f));
	}

	[Fact]
	public void LoadScalesRetarderAndTireGrip()
	{
		truck = Program.Truck(vehicles, instructorMode: false);
		Ready();
		AssertScaled(900f, 1350f, 0.825f);
		// An empty load expects 800 and 1200 with full grip.
		truck.GetComponent<CargoManager>().CurrentLoad = 0f;
		AssertScaled(800f, 1200f, 1f);
	}

	[Theory]
	[InlineData(true, 10000f)]
	[InlineData(false, 0f)]
	public void InstructorModeOrEmptyPayloadChangesNothing(bool instructorMode, float payload)
	{
		truck = Program.Truck(vehicles, instructorMode);
		Program.Set(truck.GetComponent<CargoManager>(), "payload", payload);
		Ready();
		truck.GetComponent<CargoManager>().CurrentLoad = 8000f;
		AssertScaled(1000f, 1500f, 1f);
	}

	[Fact]
	public void AfterDestroyLoadChangeScalesNothing()
	{
		truck = Program.Truck(vehicles, instructorMode: false);
		Ready();
		// After OnDestroy, a load of 10000 leaves the figures found after Ready, so the truck no
		// longer follows the load.
		Program.Send(truck, "OnDestroy");
		truck.GetComponent<CargoManager>().CurrentLoad = 10000f;
		AssertScaled(900f, 1350f, 0.825f);
	}
}

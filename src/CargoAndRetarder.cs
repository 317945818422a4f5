/*
 * Scales the main vehicle's retarder torque and every vehicle's tire friction by cargo fill level.
 * Setup waits for the vehicle service's ready callback and is skipped in instructor mode or when
 * payload is zero. It caches the retarder's starting torques so each later change scales from them
 * instead of compounding. It then reruns the update on every load change.
 */
using UnityEngine;
using VehicleDynamics;
using VehiclePhysics;
using Zenject;
using SimuZen;
using SimuZen.SimulatorModes;
using SimuZen.Vehicles;

public class CargoAndRetarder : MonoBehaviour
{
	private ICargo cargo;

	/// <summary>
	/// Tire friction multiplier reached at a fill level of 1; an empty load keeps 1.
	/// </summary>
	public float friction = 0.65f;

	private IRetarder retarder;

	private float maxTorque;

	private float peakTorque;

	private IVehicleService vs;

	private ISimulatorModes simMode;

	private bool initialized = false;

	[Inject]
    private void Inject(IVehicleService vehicleService, ISimulatorModes simulatorModes)
    {
		vs = vehicleService;
		simMode = simulatorModes;
        vehicleService.SubscribeVehicleReady(OnVehicleReady);
    }

	private void OnVehicleReady()
	{
		if(simMode.IsInstructorMode())
			return;
		cargo = gameObject.GetComponent<CargoManager>();
		if(cargo.Payload == 0f) return;

		retarder = vs.MainVehicle.Dynamics.GetInteriorComponent<IRetarder>();

		foreach (IUserVehicle uv in vs)
		{
            cargo = uv.Dynamics.GetInteriorComponent<ICargo>();
            if (cargo != null) break;
        }

        retarder = vs.MainVehicle.Dynamics.GetInteriorComponent<IRetarder>();
        if (retarder != null && retarder.HasSettings)
		{
			// Base torques kept once, so repeated updates multiply the same starting values.
			maxTorque = retarder.MaxTorque;
			peakTorque = retarder.PeakTorque;
		}
		

        cargo.OnLoadChanged += OnLoadChanged;
		UpdateRetarder();
		initialized = true;
	}
	
	void OnLoadChanged()
	{
		UpdateRetarder();
	}

	void UpdateRetarder()
	{
		if (cargo != null && retarder != null && retarder.HasSettings)
		{
			float fillLevel = cargo.FillLevel();
			// A fill of 0.5 gives 0.8 + 0.1 = 0.9 of the base torque; a fill of 1 gives 1.0.
			float scaleMod = 0.8f + fillLevel * 20 / 100;
			retarder.MaxTorque = maxTorque * scaleMod;
			retarder.PeakTorque = peakTorque * scaleMod;
		}
		foreach (var uv in vs)
		{
			// Lerp clamps the fill; a fill of 0.5 with the default 0.65 gives 0.825.
			float newFriction = Mathf.Lerp(1f, friction, cargo.FillLevel());
			VPTireFrictionMultiplier.SetFrictionMultiplierInAllWheels(uv.Dynamics.VehicleBase, newFriction);
		}
	}

    private void OnDestroy()
    {
		// Unsubscribes only when OnVehicleReady got as far as subscribing.
		if(initialized)
			cargo.OnLoadChanged -= OnLoadChanged;
    }
}

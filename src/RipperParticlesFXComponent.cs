/*
 * Starts and stops a ripper's stone, smoke and ambient particle systems. While they run, it moves
 * the stone emitter vertically with the ripper's height above a reference object. OnUpdate does
 * nothing until Init has cached the stones shape module and its authored position. It uses the
 * gearbox that InjectDependencies fetches. Emission needs a ripper-tagged terrain contact,
 * automatic gear D and a speed above 0.1 km/h.
 */
using UnityEngine;
using VehicleDynamics.Visuals;
using VehicleDynamics;
using VehicleDynamics.ComponentBasedModel;

public class RipperParticlesFXComponent : BaseVehicleComponent
{
	[SerializeField]
	private AGXCollisionWithTerrain collisionWithTerrain;

	[SerializeField]
	private VehicleDynamics.Sensor.SensorControllerComponent sensorControllerComponent;

	[SerializeField]
	private RipperParticlesFXDescriptor descriptor;

	/// <summary>
	/// Overwritten with the measured height on every frame particles play, so the serialized value
	/// shows output rather than setting input.
	/// </summary>
	[SerializeField]
    private float relativeHeight;

	private bool IsPlayingParticles;

	private ParticleSystem.ShapeModule stonesShape;

	private Vector3 stonesShapePosition;

	private Transform descriptorTransform;

	private float forwardPositionZ;

	private IGearbox gearBox;

	private bool init;

	public override void InjectDependencies(IContainer container)
	{
		gearBox = container.GetVehicleComponent<IGearbox>();
	}

	public override void Init()
	{
		stonesShape = descriptor.stones.shape;
		stonesShapePosition = stonesShape.position;
		descriptorTransform = descriptor.transform;
		forwardPositionZ = stonesShapePosition.z;
		init = true;
	}

	public override void OnUpdate()
	{
		if (!init)
		{
			return;
		}
		bool ripperInContact = collisionWithTerrain.ListHasTag("Ripper") && collisionWithTerrain.inContact;
		bool inDrive = gearBox.GetAutomaticMode() == GearboxAutomaticGear.D;
		// Any failed condition stops all emitting systems on the same frame.
		IsPlayingParticles = ripperInContact && inDrive && sensorControllerComponent.SpeedInKmPerHour > 0.1f;
		if (IsPlayingParticles)
		{
			PlayParticles();
		}
		else
		{
			StopParticles();
		}
	}

	private void PlayParticles()
	{
		AdjustStonesParticlesShape();
		if (descriptor.stones && !descriptor.stones.isEmitting)
		{
			descriptor.stones.Play();
		}
		if (descriptor.stonesSmoke && !descriptor.stonesSmoke.isEmitting)
		{
			descriptor.stonesSmoke.Play();
		}
		if (descriptor.ambiental && !descriptor.ambiental.isEmitting)
		{
			descriptor.ambiental.Play();
		}
	}

	private void AdjustStonesParticlesShape()
	{
		relativeHeight = descriptorTransform.position.y - descriptor.referenceObject.position.y;
		// InverseLerp clamps to 0..1; with min 0, max 1 and a height of 0.25, t is 0.25 and y is a
		// quarter of the way from minShapePositionY to maxShapePositionY.
		float t = Mathf.InverseLerp(descriptor.minRelativeHeight, descriptor.maxRelativeHeight, relativeHeight);
		float y = Mathf.Lerp(descriptor.minShapePositionY, descriptor.maxShapePositionY, t);
		// Only Y moves; X and Z keep their authored values.
		stonesShape.position = new Vector3(stonesShapePosition.x, y, stonesShapePosition.z);
	}

	private void StopParticles()
	{
		// Only systems that are assigned and still emitting are stopped.
		if (descriptor.stones && descriptor.stones.isEmitting)
		{
			descriptor.stones.Stop();
		}
		if (descriptor.stonesSmoke && descriptor.stonesSmoke.isEmitting)
		{
			descriptor.stonesSmoke.Stop();
		}
		if (descriptor.ambiental && descriptor.ambiental.isEmitting)
		{
			descriptor.ambiental.Stop();
		}
	}
}

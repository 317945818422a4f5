/*
 * Starts and stops a blade's stone, smoke and ambient particle systems, and while they run,
 * reshapes the stone emitter each frame to follow how deep and how tilted the blade sits. OnUpdate
 * does nothing until Init has cached the stones shape module and its authored position and X
 * scale. It also needs the gearbox that InjectDependencies fetches. Emission runs only while a
 * bucket-tagged terrain contact exists, the automatic gear is D and speed is above 0.1 km/h.
 */
using UnityEngine;
using VehicleDynamics.Visuals;
using VehicleDynamics;
using VehicleDynamics.ComponentBasedModel;

public class BladeParticlesFXComponent : BaseVehicleComponent
{
	[SerializeField]
	private AGXCollisionWithTerrain collisionWithTerrain;

	[SerializeField]
	private VehicleDynamics.Sensor.SensorControllerComponent sensorControllerComponent;

	[SerializeField]
	private BladeParticlesFXDescriptor descriptor;

	private bool IsPlayingParticles;

	/// <summary>
	/// Authored X scale of the stones shape: the full width used when the blade is level or buried,
	/// and twice the upper bound when tilted.
	/// </summary>
	private float maxScaleX;

	private float forwardScaleY;

	private float forwardPositionZ;

	/// <summary>
	/// Unity shape modules are struct handles, so setting position or scale on this cached copy
	/// still changes the particle system.
	/// </summary>
	private ParticleSystem.ShapeModule stonesShape;

	/// <summary>
	/// Authored shape position; X is restored when level and Z is always reused.
	/// </summary>
	private Vector3 stonesShapePosition;

	private Transform descriptorTransform;

	private IGearbox gearBox;

	private bool init;

	public override void Init()
	{
		stonesShape = descriptor.stones.shape;
		stonesShapePosition = stonesShape.position;
		maxScaleX = stonesShape.scale.x;
		descriptorTransform = descriptor.transform;
		forwardPositionZ = stonesShape.position.z;
		forwardScaleY = stonesShape.scale.y;
		init = true;
	}

	public override void InjectDependencies(IContainer container)
	{
		gearBox = container.GetVehicleComponent<IGearbox>();
	}

	public override void OnUpdate()
	{
		if (!init)
		{
			return;
		}
		// Needs both the tag match and an active contact flag from the terrain collision
		// component.
		bool bucketInContact = collisionWithTerrain.ListHasTag("Bucket") && collisionWithTerrain.inContact;
		bool inDrive = gearBox.GetAutomaticMode() == GearboxAutomaticGear.D;
		IsPlayingParticles = bucketInContact && inDrive && sensorControllerComponent.SpeedInKmPerHour > 0.1f;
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
		// Each system is started only if it is not already emitting, and an unassigned system is
		// skipped.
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

	private void StopParticles()
	{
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

	private void AdjustStonesParticlesShape()
	{
		float height = descriptorTransform.position.y - descriptor.groundLevelReference.position.y;
		// InverseLerp clamps to 0..1; with min 0, max 2 and a height of 0.5, t is 0.25 and shapeY
		// lies a quarter of the way from minShapeY to maxShapeY.
		float t = Mathf.InverseLerp(descriptor.minRelativeHeight, descriptor.maxRelativeHeight, height);
		float shapeY = Mathf.Lerp(descriptor.minShapeY, descriptor.maxShapeY, t);
		bool leftBelow = descriptor.leftCornerTransform.position.y < descriptor.groundLevelReference.position.y;
		bool rightBelow = descriptor.rightCornerTransform.position.y < descriptor.groundLevelReference.position.y;
		// The Y component of the blade's right axis measures roll; its sign gives which side is
		// raised and its magnitude the amount.
		float rightY = descriptorTransform.right.y;
		float tilt = Mathf.Abs(rightY);
		float scaleX;
		float positionX;
		// Full width at the authored X when both corners are under the ground reference, or when
		// roll is below minTilt.
		if ((leftBelow && rightBelow) || tilt < descriptor.minTilt)
		{
			scaleX = maxScaleX;
			positionX = stonesShapePosition.x;
		}
		else
		{
			float side = Mathf.Sign(rightY);
			float leftDepth = descriptor.groundLevelReference.position.y - descriptor.leftCornerTransform.position.y;
			float rightDepth = descriptor.groundLevelReference.position.y - descriptor.rightCornerTransform.position.y;
			// Uses the deeper corner; a corner above ground gives a negative depth, which Lerp
			// clamps to its start value.
			float depth = (rightDepth > leftDepth) ? rightDepth : leftDepth;
			// With depth 0.5 and scaleReductionFactor 2, t is 1 and the width becomes maxScaleX /
			// 2; at depth 0 it is minScaleX.
			scaleX = Mathf.Lerp(descriptor.minScaleX, maxScaleX / 2f, depth * descriptor.scaleReductionFactor);
			positionX = Mathf.Lerp(descriptor.maxOffsetX * side, descriptor.minOffsetX * side, depth * descriptor.offsetFactor);
			// Tilted blades also lift the emitter in proportion to the roll.
			shapeY += tilt * descriptor.tiltHeightFactor;
		}
		stonesShape.position = new Vector3(positionX, shapeY, stonesShapePosition.z);
		stonesShape.scale = new Vector3(scaleX, stonesShape.scale.y, stonesShape.scale.z);
	}
}

// A plain stand-in for Vehicle Physics Pro and for the input component of its force-feedback wheel,
// which can't be had here: only the members that this project calls.
using UnityEngine;

namespace VehiclePhysics
{
	public class VehicleBase : MonoBehaviour
	{
		public float[] tireFrictionMultiplier = new float[0]; // one a wheel
	}

	public static class VPTireFrictionMultiplier
	{
		public static void SetFrictionMultiplierInAllWheels(VehicleBase vehicle, float value)
		{
			for (int wheel = 0; wheel < vehicle.tireFrictionMultiplier.Length; wheel++)
			{
				vehicle.tireFrictionMultiplier[wheel] = value;
			}
		}
	}

	public class VehicleBehaviour : MonoBehaviour
	{
		public VehicleBase vehicle;

		private void OnEnable()
		{
			vehicle = GetComponent<VehicleBase>();
			OnEnableVehicle();
		}

		public virtual void OnEnableVehicle()
		{
		}
	}

	public class JALTALOR_VPWheelDeviceInput : MonoBehaviour
	{
		public float configuredWheelRange, logicalTireWidth, forceIntensity, weightIntensity,
			nonLinearBias, reverseMultiplier, frictionIntensity, damperEffect, frictionEffect,
			frictionMaxSpeed, rumbleIdleIntensity, rumbleMinIntensity, rumbleMaxIntensity,
			rumbleMinFrequency, rumbleMaxFrequency, rumbleMaxVehicleSpeed, rumbleSuspensionGain,
			rumbleSuspensionCutSpeed, rumbleSuspensionMaxSpeed, stallMaxIntensity, stallIntensityRpmRatio,
			stallFrequencyRpmRatio, sineFrequencySummand, sineFrequencyFactor;

		public bool enableRumble, stallRumbleEffect, enableTestEffects, enableForce, enableSpring,
			enableDamper, enableFriction, enableInertia, enableSine;

		public int force, springSlopeSummand, springSlopeFactor, springSaturationSummand,
			springSaturationFactor, damperCoefficientSummand, damperCoefficientFactor,
			frictionCoefficientSummand, frictionCoefficientFactor, inertiaCoefficientSummand,
			inertiaCoefficientFactor, sineMagnitudeSummand, sineMagnitudeFactor;
	}
}

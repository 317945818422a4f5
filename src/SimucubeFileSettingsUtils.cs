/*
 * Reads wheel force-feedback settings from a JSON file into a wheel device input component. The
 * file text is parsed by Unity's JsonUtility into the nested serializable settings class. Each
 * field is then copied onto the same-named member of the input. The settings class only carries
 * data between those two steps.
 */
using System;
using System.IO;

public static class SimucubeFileSettingsUtils
{
	[Serializable]
	public class SimucubeFileSettings
	{
		/// <summary>
		/// Fields down to frictionMaxSpeed are plain floats handed over unchanged; no range check
		/// is made here or in LoadFromJSON.
		/// </summary>
		public float configuredWheelRange;

		public float logicalTireWidth;

		public float forceIntensity;

		public float weightIntensity;

		public float nonLinearBias;

		public float reverseMultiplier;

		public float frictionIntensity;

		public float damperEffect;

		public float frictionEffect;

		public float frictionMaxSpeed;

		/// <summary>
		/// The rumble block has one on/off flag followed by its tuning values. LoadFromJSON copies
		/// the values even when the flag is false.
		/// </summary>
		public bool enableRumble;

		public float rumbleIdleIntensity;

		public float rumbleMinIntensity;

		public float rumbleMaxIntensity;

		public float rumbleMinFrequency;

		public float rumbleMaxFrequency;

		public float rumbleMaxVehicleSpeed;

		public float rumbleSuspensionGain;

		public float rumbleSuspensionCutSpeed;

		public float rumbleSuspensionMaxSpeed;

		/// <summary>
		/// Stall flag and its float settings, copied the same way as the rumble block.
		/// </summary>
		public bool stallRumbleEffect;

		public float stallMaxIntensity;

		public float stallIntensityRpmRatio;

		public float stallFrequencyRpmRatio;

		/// <summary>
		/// From here on, the flag and integer values are copied as they stand. Each enable flag and
		/// its summand/factor pair are independent, and nothing ties a value to its flag when
		/// loading.
		/// </summary>
		public bool enableTestEffects;

		public bool enableForce;

		public int force;

		public bool enableSpring;

		public int springSlopeSummand;

		public int springSlopeFactor;

		public int springSaturationSummand;

		public int springSaturationFactor;

		public bool enableDamper;

		public int damperCoefficientSummand;

		public int damperCoefficientFactor;

		public bool enableFriction;

		public int frictionCoefficientSummand;

		public int frictionCoefficientFactor;

		public bool enableInertia;

		public int inertiaCoefficientSummand;

		public int inertiaCoefficientFactor;

		public bool enableSine;

		public int sineMagnitudeSummand;

		public int sineMagnitudeFactor;

		/// <summary>
		/// The sine frequency pair is float, unlike the other summand/factor pairs, which are int.
		/// </summary>
		public float sineFrequencySummand;

		public float sineFrequencyFactor;
	}

	public static void LoadFromJSON(string fileName, VehiclePhysics.JALTALOR_VPWheelDeviceInput vpWheelDeviceInput)
	{
		// The directory part of fileName goes to WriteTempFileUtils.CreateDirectory before
		// reading. File.ReadAllText still throws if the file itself does not exist.
		WriteTempFileUtils.CreateDirectory(WriteTempFileUtils.ExtractDirectory(fileName));
		// Parsing finishes before any field is copied, so text that JsonUtility rejects throws
		// here and leaves vpWheelDeviceInput untouched.
		SimucubeFileSettings simucubeFileSettings = UnityEngine.JsonUtility.FromJson<SimucubeFileSettings>(File.ReadAllText(fileName));
		// Every field is overwritten, including those the file omits, which arrive as 0 or false;
		// adding a setting needs a field above and a line here with matching names.
		vpWheelDeviceInput.configuredWheelRange = simucubeFileSettings.configuredWheelRange;
		vpWheelDeviceInput.logicalTireWidth = simucubeFileSettings.logicalTireWidth;
		vpWheelDeviceInput.forceIntensity = simucubeFileSettings.forceIntensity;
		vpWheelDeviceInput.weightIntensity = simucubeFileSettings.weightIntensity;
		vpWheelDeviceInput.nonLinearBias = simucubeFileSettings.nonLinearBias;
		vpWheelDeviceInput.reverseMultiplier = simucubeFileSettings.reverseMultiplier;
		vpWheelDeviceInput.frictionIntensity = simucubeFileSettings.frictionIntensity;
		vpWheelDeviceInput.damperEffect = simucubeFileSettings.damperEffect;
		vpWheelDeviceInput.frictionEffect = simucubeFileSettings.frictionEffect;
		vpWheelDeviceInput.frictionMaxSpeed = simucubeFileSettings.frictionMaxSpeed;
		vpWheelDeviceInput.enableRumble = simucubeFileSettings.enableRumble;
		vpWheelDeviceInput.rumbleIdleIntensity = simucubeFileSettings.rumbleIdleIntensity;
		vpWheelDeviceInput.rumbleMinIntensity = simucubeFileSettings.rumbleMinIntensity;
		vpWheelDeviceInput.rumbleMaxIntensity = simucubeFileSettings.rumbleMaxIntensity;
		vpWheelDeviceInput.rumbleMinFrequency = simucubeFileSettings.rumbleMinFrequency;
		vpWheelDeviceInput.rumbleMaxFrequency = simucubeFileSettings.rumbleMaxFrequency;
		vpWheelDeviceInput.rumbleMaxVehicleSpeed = simucubeFileSettings.rumbleMaxVehicleSpeed;
		vpWheelDeviceInput.rumbleSuspensionGain = simucubeFileSettings.rumbleSuspensionGain;
		vpWheelDeviceInput.rumbleSuspensionCutSpeed = simucubeFileSettings.rumbleSuspensionCutSpeed;
		vpWheelDeviceInput.rumbleSuspensionMaxSpeed = simucubeFileSettings.rumbleSuspensionMaxSpeed;
		vpWheelDeviceInput.stallRumbleEffect = simucubeFileSettings.stallRumbleEffect;
		vpWheelDeviceInput.stallMaxIntensity = simucubeFileSettings.stallMaxIntensity;
		vpWheelDeviceInput.stallIntensityRpmRatio = simucubeFileSettings.stallIntensityRpmRatio;
		vpWheelDeviceInput.stallFrequencyRpmRatio = simucubeFileSettings.stallFrequencyRpmRatio;
		vpWheelDeviceInput.enableTestEffects = simucubeFileSettings.enableTestEffects;
		vpWheelDeviceInput.enableForce = simucubeFileSettings.enableForce;
		vpWheelDeviceInput.force = simucubeFileSettings.force;
		vpWheelDeviceInput.enableSpring = simucubeFileSettings.enableSpring;
		vpWheelDeviceInput.springSlopeSummand = simucubeFileSettings.springSlopeSummand;
		vpWheelDeviceInput.springSlopeFactor = simucubeFileSettings.springSlopeFactor;
		vpWheelDeviceInput.springSaturationSummand = simucubeFileSettings.springSaturationSummand;
		vpWheelDeviceInput.springSaturationFactor = simucubeFileSettings.springSaturationFactor;
		vpWheelDeviceInput.enableDamper = simucubeFileSettings.enableDamper;
		vpWheelDeviceInput.damperCoefficientSummand = simucubeFileSettings.damperCoefficientSummand;
		vpWheelDeviceInput.damperCoefficientFactor = simucubeFileSettings.damperCoefficientFactor;
		vpWheelDeviceInput.enableFriction = simucubeFileSettings.enableFriction;
		vpWheelDeviceInput.frictionCoefficientSummand = simucubeFileSettings.frictionCoefficientSummand;
		vpWheelDeviceInput.frictionCoefficientFactor = simucubeFileSettings.frictionCoefficientFactor;
		vpWheelDeviceInput.enableInertia = simucubeFileSettings.enableInertia;
		vpWheelDeviceInput.inertiaCoefficientSummand = simucubeFileSettings.inertiaCoefficientSummand;
		vpWheelDeviceInput.inertiaCoefficientFactor = simucubeFileSettings.inertiaCoefficientFactor;
		vpWheelDeviceInput.enableSine = simucubeFileSettings.enableSine;
		vpWheelDeviceInput.sineMagnitudeSummand = simucubeFileSettings.sineMagnitudeSummand;
		vpWheelDeviceInput.sineMagnitudeFactor = simucubeFileSettings.sineMagnitudeFactor;
		vpWheelDeviceInput.sineFrequencySummand = simucubeFileSettings.sineFrequencySummand;
		vpWheelDeviceInput.sineFrequencyFactor = simucubeFileSettings.sineFrequencyFactor;
	}
}

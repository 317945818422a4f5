/*
 * Checks loading wheel settings from a JSON file into a JALTALOR_VPWheelDeviceInput. Fields named
 * in the file are copied, a field left out is reset to zero, and a missing folder is created
 * before the load fails.
 */
using System;
using System.IO;
using UnityEngine;
using VehiclePhysics;
using Xunit;

public class WheelSettingsTests
{
	// Under the build output, which git ignores.
	private readonly string folder = Path.Combine(AppContext.BaseDirectory, Guid.NewGuid().ToString("N"));

	private readonly JALTALOR_VPWheelDeviceInput input = new GameObject("Wheel").AddComponent<JALTALOR_VPWheelDeviceInput>();

	[Fact]
	public void LoadCopiesEveryFieldAndZeroesThoseLeftOut()
	{
		// Each test instance gets its own GUID-named folder, so no other test shares this file.
		string file = Path.Combine(folder, "settings.json");
		Directory.CreateDirectory(folder);
		File.WriteAllText(file, "{ \"forceIntensity\": 0.75, \"enableRumble\": true, \"force\": 60 }");
		input.logicalTireWidth = 5f;
		SimucubeFileSettingsUtils.LoadFromJSON(file, input);
		Assert.Equal(0.75f, input.forceIntensity);
		Assert.True(input.enableRumble);
		Assert.Equal(60, input.force);
		Assert.Equal(0f, input.logicalTireWidth);
	}

	[Fact]
	public void MissingFolderIsMadeAndLoadStillFailsForWantOfTheFile()
	{
		string missingFolder = Path.Combine(folder, "wheel");
		Assert.Throws<FileNotFoundException>(() => SimucubeFileSettingsUtils.LoadFromJSON(Path.Combine(missingFolder, "settings.json"), input));
		Assert.True(Directory.Exists(missingFolder));
	}
}

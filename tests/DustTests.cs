/*
 * Checks the dust and stone particles of a dozer's blade and ripper, run by sending Update to the
 * dozer. Each test loads the dozer and runs a frame, after which the particles play. The theory
 * then changes contact, terrain tags, gear or speed, and expects every emitter to stop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VehicleDynamics;
using VehicleDynamics.Visuals;
using Xunit;

public class DustTests
{
	private readonly GameObject dozer;

	private readonly BladeParticlesFXDescriptor blade;

	private readonly RipperParticlesFXDescriptor ripper;

	public DustTests() => dozer = Program.Dozer(out blade, out ripper);

	private void Frame() => Program.Send(dozer, "Update");

	[Fact]
	public void RipperPlaysAndMovesOnlyInY()
	{
		// The ripper sits at Z -3, yet the expected emitter shape keeps X and Z at 0.
		ripper.transform.position = new Vector3(0f, 0.5f, -3f);
		Program.Load(dozer);
		Frame();
		Assert.True(ripper.stones.isEmitting && ripper.stonesSmoke.isEmitting && ripper.ambiental.isEmitting);
		Assert.Equal(new Vector3(0f, 0.4f, 0f), ripper.stones.shape.position);
	}

	[Theory]
	[InlineData(false, "Bucket Ripper", GearboxAutomaticGear.D, 2f)]
	[InlineData(true, "Blade", GearboxAutomaticGear.D, 2f)]
	[InlineData(true, "Bucket Ripper", GearboxAutomaticGear.N, 2f)]
	[InlineData(true, "Bucket Ripper", GearboxAutomaticGear.D, -2f)]
	public void EachGateStopsTheParticles(bool inContact, string tags, GearboxAutomaticGear gear, float forwardSpeed)
	{
		// The baseline, which plays, is contact, the tags Bucket and Ripper, gear D and speed 2
		// forward. Each row changes one input: no contact, the Blade tag alone, neutral, or
		// reversing.
		Program.Load(dozer);
		Frame();
		AGXCollisionWithTerrain terrain = dozer.GetComponent<AGXCollisionWithTerrain>();
		terrain.inContact = inContact;
		terrain.tagsInContact = new List<string>(tags.Split(' '));
		Program.Set(dozer.GetComponent<GearboxComponent>(), "automaticGear", gear);
		dozer.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, forwardSpeed);
		Frame();
		Assert.False(blade.stones.isEmitting || blade.stonesSmoke.isEmitting || blade.ambiental.isEmitting);
		Assert.False(ripper.stones.isEmitting || ripper.stonesSmoke.isEmitting || ripper.ambiental.isEmitting);
	}

	[Fact]
	public void BladePlaysAndMovesAndNarrowsTheEmitterByHeightAndTilt()
	{
		Program.Load(dozer);
		Frame();
		Assert.True(blade.stones.isEmitting && blade.stonesSmoke.isEmitting && blade.ambiental.isEmitting);
		Assert.Equal(new Vector3(0f, 0.3f, 1f), blade.stones.shape.position);
		Assert.Equal(new Vector3(4f, 1f, 1f), blade.stones.shape.scale);

		blade.transform.rotation = Quaternion.Euler(0f, 0f, 10f);
		Frame();
		// Right corner up, left corner this deep below the ground: narrowed, offset and raised.
		float tilt = MathF.Sin(10f * MathF.PI / 180f);
		// With a 10° roll, tilt ≈ 0.174 and depth ≈ 0.047, so the expected shape is X ≈ 1.453, Y ≈
		// 0.387 and width ≈ 1.047, down from 4.
		float depth = 2f * tilt - 0.3f;
		Assert.Equal(new Vector3(1.5f - depth, 0.3f + tilt * 0.5f, 1f), blade.stones.shape.position);
		Assert.Equal(1f + depth, blade.stones.shape.scale.x, 0.0001f);

		// Both corners below the ground: full width at the authored X again.
		blade.transform.position = new Vector3(0f, -0.5f, 3f);
		Frame();
		Assert.Equal(new Vector3(0f, 0f, 1f), blade.stones.shape.position);
		Assert.Equal(4f, blade.stones.shape.scale.x);
	}
}

/*
 * Takes a crane's cargo through hooking, lowering into a download zone and release, running
 * FixedUpdate by hand and reading the cargo descriptor and the zone's material. The constructor
 * builds a new cargo, zone and hook for each test. Program.Load must run before the controller
 * acts, as the last test shows by skipping it.
 */
using UnityEngine;
using Xunit;

public class CraneTests
{
	private readonly GameObject cargo;

	private readonly DownloadCargoZoneDescriptor zone;

	private readonly Transform hook;

	private readonly CargoCraneController controller;

	public CraneTests()
	{
		cargo = Program.Crane(out zone, out hook);
		controller = cargo.GetComponent<CargoCraneController>();
	}

	private CraneCargoDescriptor Descriptor => cargo.GetComponent<CraneCargoDescriptor>();

	private string ZoneMaterial => zone.GetComponent<Renderer>().material.name;

	private void Step() => Program.Send(cargo, "FixedUpdate");

	// Height, gravity, ropes shown, the collider's layer and parent.
	private (float, bool, bool, int, Transform) State() => (Descriptor.Height, Descriptor.CargoRigidbody.useGravity, Descriptor.RopesGO.activeSelf, Descriptor.CargoCollider.gameObject.layer, Descriptor.CargoCollider.transform.parent);

	/// <summary>
	/// Hooks the cargo, puts the hook at the given X with Y 3, reports entry into the zone's
	/// trigger, then steps once so the zone material follows that position.
	/// </summary>
	private void HookIntoZone(float x)
	{
		Program.Load(cargo);
		controller.CollectCargo(hook);
		hook.position = new Vector3(x, 3f, 0f);
		cargo.SendMessage("OnTriggerEnter", zone.DownloadZoneCollider);
		Step();
	}

	[Fact]
	public void CollectHangsCargoBelowHookAndReleaseGivesItBack()
	{
		Program.Load(cargo);
		controller.CollectCargo(hook);
		hook.position = new Vector3(3f, 6f, 0f);
		Step();
		// Once hooked, the cargo hangs one unit below the hook at (3, 6, 0). Gravity is off, the
		// ropes show, and the collider moves to layer 2 under the hook.
		Assert.Equal(new Vector3(3f, 5f, 0f), cargo.transform.position);
		Assert.Equal((5f, false, true, 2, hook), State());
		controller.ReleaseCargo();
		Step();
		Assert.Equal((0f, true, false, 0, cargo.transform), State());
	}

	[Fact]
	public void ZoneIsLitWhileHookedCargoIsInsideIt()
	{
		HookIntoZone(10f);
		Assert.Equal("ZoneHighlight", ZoneMaterial);
		controller.SetTriggerContactMat();
		Assert.Equal("HookInTrigger", Descriptor.HookTriggerGO.material.name);
		controller.SetTriggerDefaultMat();
		Assert.Equal("TriggerDefault", Descriptor.HookTriggerGO.material.name);
	}

	[Fact]
	public void HighlightNeedsEveryCornerInsideSurvivesAReleaseInsideAndGoesOnPickupOrLeaving()
	{
		// At X 11.5 the zone stays unlit although the trigger was entered; at X 10 it lights.
		HookIntoZone(11.5f);
		Assert.Equal("ZoneDefault", ZoneMaterial);
		hook.position = new Vector3(10f, 3f, 0f);
		Step();
		controller.ReleaseCargo();
		Step();
		Assert.Equal("ZoneHighlight", ZoneMaterial);
		hook.position = new Vector3(10f, 6f, 0f);
		// Picking up at Y 6 clears the light with no trigger exit sent, and lowering back to Y 3
		// lights it again.
		controller.CollectCargo(hook);
		Step();
		Assert.Equal("ZoneDefault", ZoneMaterial);
		hook.position = new Vector3(10f, 3f, 0f);
		Step();
		Assert.Equal("ZoneHighlight", ZoneMaterial);
		cargo.SendMessage("OnTriggerExit", zone.DownloadZoneCollider);
		Step();
		Assert.Equal("ZoneDefault", ZoneMaterial);
	}

	[Fact]
	public void NothingMovesBeforeDescriptorIsInitialized()
	{
		// Only Awake runs here, not Program.Load, so the descriptor is left uninitialized.
		Program.Send(cargo, "Awake");
		controller.CollectCargo(hook);
		Step();
		Assert.False(Descriptor.IsHooked);
		Assert.False(Descriptor.RopesGO.activeSelf);
		Assert.Equal(new Vector3(0f, 0f, 0f), cargo.transform.position);
	}
}

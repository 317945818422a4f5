using System;
using System.IO;
using System.Reflection;
using SimuZen;
using SimuZen.SimulatorModes;
using SimuZen.Vehicles;
using UnityEngine;
using VehicleDynamics;
using VehicleDynamics.ComponentBasedModel;
using VehicleDynamics.Sensor;
using VehicleDynamics.Visuals;
using VehiclePhysics;
using Zenject;

// Does the engine's part: builds each scene in code, sets the serialized fields as a scene load
// would, sends the lifecycle messages in Unity's order and prints what each job gives. The tests
// build their scenes here too.
public static class Program
{
	private const int GroundLayer = 8; // a user layer, the project's ground

	public static void Main()
	{
		Console.WriteLine("== Blade and ripper dust");
		GameObject dozer = Dozer(out BladeParticlesFXDescriptor blade, out RipperParticlesFXDescriptor ripper);
		Load(dozer);
		void Frame(string label)
		{
			Send(dozer, "FixedUpdate", "Update");
			Console.WriteLine($"{label}: blade plays {blade.stones.isEmitting}, stones at {blade.stones.shape.position} scale {blade.stones.shape.scale}; ripper plays {ripper.stones.isEmitting}, stones at {ripper.stones.shape.position}");
		}
		Frame("D, blade level");
		blade.transform.rotation = Quaternion.Euler(0f, 0f, 10f);
		Frame("D, blade tilted");
		Set(dozer.GetComponent<GearboxComponent>(), "automaticGear", GearboxAutomaticGear.N);
		Frame("N");

		Console.WriteLine("== Cargo and retarder");
		VehicleService vehicles = new VehicleService();
		GameObject truck = Truck(vehicles, instructorMode: false);
		void Print(string label)
		{
			IRetarder retarder = truck.GetComponent<IRetarder>();
			Console.WriteLine($"{label}: retarder {retarder.MaxTorque:F0}/{retarder.PeakTorque:F0} Nm, wheel friction {string.Join(" ", truck.GetComponent<VehicleBase>().tireFrictionMultiplier)}");
		}
		vehicles.AddVehicle(new UserVehicle(truck.GetComponent<VehicleContainer>()));
		Print("ready, 5 of 10 t");
		truck.GetComponent<CargoManager>().CurrentLoad = 10000f;
		Print("loaded to 10 t");

		Console.WriteLine("== Crane cargo");
		GameObject cargo = Crane(out DownloadCargoZoneDescriptor zone, out Transform hook);
		CargoCraneController crane = cargo.GetComponent<CargoCraneController>();
		Load(cargo);
		void Step(string label, Vector3 hookPosition)
		{
			hook.position = hookPosition;
			Send(cargo, "FixedUpdate");
			Console.WriteLine($"{label}: cargo at {cargo.transform.position}, Height {crane.CraneCargoDescriptor.Height:F2}, zone {zone.GetComponent<Renderer>().material.name}");
		}
		crane.CollectCargo(hook);
		Step("collected", new Vector3(0f, 5f, 0f));
		Step("over the zone", new Vector3(10f, 3f, 0f));
		cargo.SendMessage("OnTriggerEnter", zone.DownloadZoneCollider);
		Step("in the zone", new Vector3(10f, 3f, 0f));
		crane.ReleaseCargo();
		Step("released", new Vector3(10f, 6f, 0f));
		crane.CollectCargo(hook);
		Step("collected again", new Vector3(10f, 6f, 0f));
		cargo.SendMessage("OnTriggerExit", zone.DownloadZoneCollider);
		Step("left the zone", new Vector3(0f, 6f, 0f));

		Console.WriteLine("== Wheel settings");
		JALTALOR_VPWheelDeviceInput input = new GameObject("Wheel").AddComponent<JALTALOR_VPWheelDeviceInput>();
		SimucubeFileSettingsUtils.LoadFromJSON(Path.Combine(AppContext.BaseDirectory, "wheel-settings.json"), input);
		Console.WriteLine($"configuredWheelRange {input.configuredWheelRange}, forceIntensity {input.forceIntensity}, enableRumble {input.enableRumble}, force {input.force}, logicalTireWidth (not in the file) {input.logicalTireWidth}");

		Console.WriteLine("== Vehicle size");
		GameObject vehicle = SizedVehicle();
		Load(vehicle);
		Send(vehicle, "OnDrawGizmos");
	}

	public static void Set(object target, string field, object value)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		(target.GetType().GetField(field, flags) ?? target.GetType().GetField($"<{field}>k__BackingField", flags)).SetValue(target, value);
	}

	public static void Send(GameObject gameObject, params string[] messages)
	{
		foreach (string message in messages)
		{
			gameObject.SendMessage(message);
		}
	}

	public static void Load(GameObject gameObject) => Send(gameObject, "Awake", "OnEnable", "Start");

	private static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.position = parent.transform.TransformPoint(localPosition);
		return child;
	}

	private static BoxCollider Box(GameObject parent, string name, Vector3 localPosition, Vector3 size)
	{
		BoxCollider box = Child(parent, name, localPosition).AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}

	// A dozer driving forward at 7.2 km/h in D with its bucket and ripper on the terrain; the
	// blade 0.3 m and the ripper 0.2 m above the ground level.
	public static GameObject Dozer(out BladeParticlesFXDescriptor bladeFX, out RipperParticlesFXDescriptor ripperFX)
	{
		GameObject dozer = new GameObject("Dozer");
		dozer.AddComponent<VehicleContainer>();
		Set(dozer.AddComponent<GearboxComponent>(), "automaticGear", GearboxAutomaticGear.D);
		dozer.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 2f);
		SensorControllerComponent sensor = dozer.AddComponent<SensorControllerComponent>();
		AGXCollisionWithTerrain terrain = dozer.AddComponent<AGXCollisionWithTerrain>();
		terrain.inContact = true;
		terrain.tagsInContact.AddRange(new[] { "Bucket", "Ripper" });
		Transform ground = Child(dozer, "GroundLevel", new Vector3(0f, 0f, 0f)).transform;

		GameObject blade = Child(dozer, "Blade", new Vector3(0f, 0.3f, 3f));
		bladeFX = blade.AddComponent<BladeParticlesFXDescriptor>();
		bladeFX.stones = Particles(blade, "Stones");
		bladeFX.stonesSmoke = Particles(blade, "StonesSmoke");
		bladeFX.ambiental = Particles(blade, "Ambiental");
		ParticleSystem.ShapeModule shape = bladeFX.stones.shape;
		shape.position = new Vector3(0f, 0.5f, 1f);
		shape.scale = new Vector3(4f, 1f, 1f);
		bladeFX.groundLevelReference = ground;
		bladeFX.leftCornerTransform = Child(blade, "LeftCorner", new Vector3(-2f, 0f, 0f)).transform;
		bladeFX.rightCornerTransform = Child(blade, "RightCorner", new Vector3(2f, 0f, 0f)).transform;
		bladeFX.maxRelativeHeight = 1f;
		bladeFX.maxShapeY = 1f;
		bladeFX.minTilt = 0.05f;
		bladeFX.minScaleX = 1f;
		bladeFX.scaleReductionFactor = 1f;
		bladeFX.maxOffsetX = 1.5f;
		bladeFX.minOffsetX = 0.5f;
		bladeFX.offsetFactor = 1f;
		bladeFX.tiltHeightFactor = 0.5f;
		BladeParticlesFXComponent bladeEffect = dozer.AddComponent<BladeParticlesFXComponent>();
		Set(bladeEffect, "collisionWithTerrain", terrain);
		Set(bladeEffect, "sensorControllerComponent", sensor);
		Set(bladeEffect, "descriptor", bladeFX);

		GameObject ripper = Child(dozer, "Ripper", new Vector3(0f, 0.2f, -3f));
		ripperFX = ripper.AddComponent<RipperParticlesFXDescriptor>();
		ripperFX.stones = Particles(ripper, "Stones");
		ripperFX.stonesSmoke = Particles(ripper, "StonesSmoke");
		ripperFX.ambiental = Particles(ripper, "Ambiental");
		ripperFX.referenceObject = ground;
		ripperFX.maxRelativeHeight = 1f;
		ripperFX.maxShapePositionY = 0.8f;
		RipperParticlesFXComponent ripperEffect = dozer.AddComponent<RipperParticlesFXComponent>();
		Set(ripperEffect, "collisionWithTerrain", terrain);
		Set(ripperEffect, "sensorControllerComponent", sensor);
		Set(ripperEffect, "descriptor", ripperFX);
		return dozer;
	}

	private static ParticleSystem Particles(GameObject parent, string name) => Child(parent, name, new Vector3(0f, 0f, 0f)).AddComponent<ParticleSystem>();

	// A loaded truck with 4 wheels, a 1000/1500 Nm retarder and 5 t on board of 10 t, its
	// CargoAndRetarder bound and injected; ready once added to the vehicle service.
	public static GameObject Truck(VehicleService vehicles, bool instructorMode)
	{
		GameObject truck = new GameObject("Truck");
		truck.AddComponent<VehicleBase>().tireFrictionMultiplier = new[] { 1f, 1f, 1f, 1f };
		truck.AddComponent<VehicleContainer>();
		Set(truck.AddComponent<RetarderComponent>(), "settings", new RetarderSettings { maxTorque = 1000f, peakTorque = 1500f });
		CargoManager cargo = truck.AddComponent<CargoManager>();
		Set(cargo, "payload", 10000f);
		Set(cargo, "currentLoad", 5000f);
		CargoAndRetarder cargoAndRetarder = truck.AddComponent<CargoAndRetarder>();
		Load(truck);
		DiContainer container = new DiContainer();
		container.BindInstance<IVehicleService>(vehicles);
		container.BindInstance<ISimulatorModes>(new SimulatorModeService(instructorMode));
		container.Inject(cargoAndRetarder);
		return truck;
	}

	// A 2 x 1 x 2 m cargo resting on the ground, a 4 m drop-zone cube 10 m along X and a hook 5 m
	// above the cargo.
	public static GameObject Crane(out DownloadCargoZoneDescriptor zone, out Transform hook)
	{
		GameObject world = new GameObject("World");
		Box(world, "Ground", new Vector3(0f, -0.5f, 0f), new Vector3(50f, 1f, 50f)).gameObject.layer = GroundLayer;
		BoxCollider zoneBox = Box(world, "DropZone", new Vector3(10f, 2f, 0f), new Vector3(4f, 4f, 4f));
		zoneBox.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		Material zoneDefault = new Material { name = "ZoneDefault" };
		zoneBox.gameObject.AddComponent<Renderer>().material = zoneDefault;
		zone = zoneBox.gameObject.AddComponent<DownloadCargoZoneDescriptor>();
		Set(zone, "downloadZoneCollider", zoneBox);
		Set(zone, "highlightMaterial", new Material { name = "ZoneHighlight" });
		Set(zone, "defaultMaterial", zoneDefault);
		hook = Child(world, "Hook", new Vector3(0f, 5f, 0f)).transform;

		GameObject cargo = new GameObject("Cargo");
		CraneCargoDescriptor descriptor = cargo.AddComponent<CraneCargoDescriptor>();
		Set(cargo.AddComponent<CargoCraneController>(), "_whatIsGround", (LayerMask)(1 << GroundLayer));
		BoxCollider cargoCollider = Box(cargo, "Collider", new Vector3(0f, 0.5f, 0f), new Vector3(2f, 1f, 2f));
		BoxCollider cargoTrigger = Box(cargoCollider.gameObject, "Trigger", new Vector3(0f, 0f, 0f), new Vector3(2f, 1f, 2f));
		cargoTrigger.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		GameObject ropes = Child(cargo, "Ropes", new Vector3(0f, 1f, 0f));
		ropes.SetActive(false);
		Set(descriptor, "CargoCollider", cargoCollider);
		Set(descriptor, "CargoTrigger", cargoTrigger);
		Set(descriptor, "CargoTransform", cargo.transform);
		Set(descriptor, "CargoRigidbody", cargo.AddComponent<Rigidbody>());
		Set(descriptor, "RopesGO", ropes);
		Set(descriptor, "Base", Child(cargo, "Base", new Vector3(0f, 0f, 0f)).transform);
		Set(descriptor, "HookTriggerGO", Child(cargo, "HookTrigger", new Vector3(0f, 1f, 0f)).AddComponent<Renderer>());
		Set(descriptor, "HookInTriggerMat", new Material { name = "HookInTrigger" });
		Set(descriptor, "TriggerDefaultMat", new Material { name = "TriggerDefault" });
		Set(descriptor, "LayerIfHooked", LayerMask.NameToLayer("Ignore Raycast"));
		Set(descriptor, "LayerIfNotHooked", LayerMask.NameToLayer("Default"));
		return cargo;
	}

	// A vehicle at (5, 0, 0) turned 90 degrees, with body and cabin boxes on Default and a blade
	// box on Water.
	public static GameObject SizedVehicle()
	{
		GameObject vehicle = new GameObject("Vehicle");
		vehicle.AddComponent<VehicleBase>();
		vehicle.AddComponent<VehicleSizeTest>();
		Box(vehicle, "Body", new Vector3(0f, 1f, 0f), new Vector3(2f, 2f, 6f));
		Box(vehicle, "Cabin", new Vector3(0f, 2.5f, 2f), new Vector3(2f, 1f, 2f));
		Box(vehicle, "Blade", new Vector3(0f, 0.5f, 4f), new Vector3(3f, 1f, 0.5f)).gameObject.layer = LayerMask.NameToLayer("Water");
		vehicle.transform.position = new Vector3(5f, 0f, 0f);
		vehicle.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		return vehicle;
	}
}

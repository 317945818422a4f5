namespace VehicleDynamics
{
	public interface IGearbox
	{
		GearboxAutomaticGear GetAutomaticMode();
	}
}

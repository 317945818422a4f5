namespace SimuZen.SimulatorModes
{
	public interface ISimulatorModes
	{
		bool IsInstructorMode();
	}
}

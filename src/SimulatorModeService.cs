namespace SimuZen.SimulatorModes
{
	public class SimulatorModeService : ISimulatorModes
	{
		private readonly bool instructorMode;

		public SimulatorModeService(bool instructorMode)
		{
			this.instructorMode = instructorMode;
		}

		public bool IsInstructorMode()
		{
			return instructorMode;
		}
	}
}

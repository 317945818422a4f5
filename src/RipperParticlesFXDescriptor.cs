using UnityEngine;

namespace VehicleDynamics.Visuals
{
	public class RipperParticlesFXDescriptor : MonoBehaviour
	{
		public ParticleSystem stones;

		public ParticleSystem stonesSmoke;

		public ParticleSystem ambiental;

		public Transform referenceObject;

		public float minRelativeHeight;

		public float maxRelativeHeight;

		public float minShapePositionY;

		public float maxShapePositionY;
	}
}

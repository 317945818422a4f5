using UnityEngine;

namespace VehicleDynamics.Sensor
{
	public class SensorControllerComponent : MonoBehaviour
	{
		// Negative when reversing.
		public float SpeedInKmPerHour => Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward) * 3.6f;
	}
}

using System;
using UnityEngine;

namespace VehicleDynamics
{
	public class CargoManager : MonoBehaviour, ICargo
	{
		[SerializeField]
		private float payload;

		[SerializeField]
		private float currentLoad;

		public event Action OnLoadChanged;

		public float Payload => payload; // the capacity

		public float CurrentLoad
		{
			get => currentLoad;
			set
			{
				currentLoad = value;
				OnLoadChanged?.Invoke();
			}
		}

		public float FillLevel()
		{
			return currentLoad / payload;
		}
	}
}

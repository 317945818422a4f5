using System;
using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics
{
	// The box, in the vehicle's own space, that holds the vehicle's box colliders on one layer.
	public class VehicleSize
	{
		private readonly Transform vehicleTransform;

		public VehicleSize(VehicleBase vehicle, string layer)
		{
			vehicleTransform = vehicle.transform;
			int layerIndex = LayerMask.NameToLayer(layer);
			Vector3 min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
			Vector3 max = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
			foreach (BoxCollider box in vehicle.GetComponentsInChildren<BoxCollider>())
			{
				if (box.gameObject.layer != layerIndex)
				{
					continue;
				}
				for (int corner = 0; corner < 8; corner++)
				{
					Vector3 sign = new Vector3((corner & 1) * 2 - 1, (corner & 2) - 1, (corner & 4) / 2 - 1);
					Vector3 local = vehicleTransform.InverseTransformPoint(box.transform.TransformPoint(box.center + Vector3.Scale(sign, box.size) * 0.5f));
					min = new Vector3(Math.Min(min.x, local.x), Math.Min(min.y, local.y), Math.Min(min.z, local.z));
					max = new Vector3(Math.Max(max.x, local.x), Math.Max(max.y, local.y), Math.Max(max.z, local.z));
				}
			}
			LocalCenter = (min + max) * 0.5f;
			Size = max - min;
		}

		public Vector3 LocalCenter { get; }

		public Vector3 Size { get; }

		public Vector3 GetFrontPosition()
		{
			return vehicleTransform.TransformPoint(LocalCenter + new Vector3(0f, 0f, Size.z / 2f));
		}

		public Vector3 GetBackPosition()
		{
			return vehicleTransform.TransformPoint(LocalCenter - new Vector3(0f, 0f, Size.z / 2f));
		}
	}
}

/*
 * In the editor, draws a vehicle's front and back points as spheres and its box as a cube in
 * vehicle space, using sizes measured when the vehicle is enabled.
 */
using UnityEngine;
using VehicleDynamics;
using VehiclePhysics;

public class VehicleSizeTest : VehicleBehaviour
{
	public string layer = "Default";

	private VehicleSize vehicleSize;

	public Color color = Color.blue;

	public override void OnEnableVehicle()
	{
		vehicleSize = new VehicleSize(vehicle, layer);
	}

	public void OnDrawGizmos()
	{
		if (vehicleSize != null)
		{
			Gizmos.color = color;
			Gizmos.DrawSphere(vehicleSize.GetFrontPosition(), .2f);
			Gizmos.DrawSphere(vehicleSize.GetBackPosition(), .2f);
			// The cube follows the vehicle's rotation, and the matrix is reset so later gizmos
			// draw in world space.
			Gizmos.matrix = vehicle.transform.localToWorldMatrix;
			Gizmos.DrawCube(vehicleSize.LocalCenter, vehicleSize.Size);
			Gizmos.matrix = Matrix4x4.identity;
		}
	}
}

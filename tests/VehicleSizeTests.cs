/*
 * Captures the console text written by drawing gizmos. It checks that a sized vehicle draws two
 * blue spheres and one blue cube, and nothing for boxes on other layers.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class VehicleSizeTests
{
	[Fact]
	public void DrawsFrontBackAndBoxOfTheDefaultLayerBoxesOnly()
	{
		GameObject vehicle = Program.SizedVehicle();
		Program.Load(vehicle);
		TextWriter console = Console.Out;
		StringWriter drawn = new StringWriter();
		Console.SetOut(drawn);
		try
		{
			Program.Send(vehicle, "OnDrawGizmos");
		}
		finally
		{
			// The finally restores the console even if the send throws, so later output is not
			// captured.
			Console.SetOut(console);
		}
		string blue = "RGBA(0.000, 0.000, 1.000, 1.000)";
		Assert.Equal(new[]
		{
			$"Gizmos.DrawSphere at (8.00, 1.50, 0.00), radius 0.20, {blue}",
			$"Gizmos.DrawSphere at (2.00, 1.50, 0.00), radius 0.20, {blue}",
			$"Gizmos.DrawCube at (5.00, 1.50, 0.00), size (2.00, 3.00, 6.00), {blue}"
		}, drawn.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}
}

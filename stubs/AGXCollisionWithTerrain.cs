// A plain stand-in for the terrain contact report of AGX Dynamics, the terrain physics engine, which
// can't be had here.
using System.Collections.Generic;
using UnityEngine;

public class AGXCollisionWithTerrain : MonoBehaviour
{
	public bool inContact;

	public List<string> tagsInContact = new List<string>();

	public bool ListHasTag(string tag) => tagsInContact.Contains(tag);
}

using UnityEngine;

public class DownloadCargoZoneDescriptor : MonoBehaviour
{
	[SerializeField]
	private Collider downloadZoneCollider;

	[SerializeField]
	private Material highlightMaterial;

	[SerializeField]
	private Material defaultMaterial;

	public Collider DownloadZoneCollider => downloadZoneCollider;

	public void SetHightlightMaterial(bool yesNo)
	{
		GetComponent<Renderer>().material = yesNo ? highlightMaterial : defaultMaterial;
	}
}

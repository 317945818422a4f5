using UnityEngine;

public class CraneCargoDescriptor : MonoBehaviour
{
	[field: SerializeField]
	public Collider CargoCollider { get; private set; }

	[field: SerializeField]
	public Collider CargoTrigger { get; private set; }

	[field: SerializeField]
	public Transform CargoTransform { get; private set; }

	[field: SerializeField]
	public Rigidbody CargoRigidbody { get; private set; }

	[field: SerializeField]
	public GameObject RopesGO { get; private set; }

	[field: SerializeField]
	public Transform Base { get; private set; }

	[field: SerializeField]
	public Renderer HookTriggerGO { get; private set; }

	[field: SerializeField]
	public Material HookInTriggerMat { get; private set; }

	[field: SerializeField]
	public Material TriggerDefaultMat { get; private set; }

	[field: SerializeField]
	public int LayerIfHooked { get; private set; }

	[field: SerializeField]
	public int LayerIfNotHooked { get; private set; }

	public bool IsHooked { get; set; }

	public float Height { get; set; }

	public bool IsInitialized { get; private set; } // at Start, once the references are in

	private void Start()
	{
		IsInitialized = true;
	}
}

/*
 * Carries a crane cargo under a hook and highlights a download zone when the cargo fits inside it.
 * CollectCargo and ReleaseCargo switch the cargo collider's layer and parent, its rigidbody
 * gravity and the ropes. Each physics step then snaps the hooked cargo under the hook and measures
 * its height above ground. Trigger callbacks track the zone being overlapped. Every entry point
 * waits for the descriptor to report it is initialized, and Awake needs a CraneCargoDescriptor on
 * the same object.
 */
using UnityEngine;
using VehiclePhysics;


public class CargoCraneController : MonoBehaviour
{
	[SerializeField]
	private LayerMask _whatIsGround;

	/// <summary>
	/// World Y of the cargo collider at Awake, added to the hook position to place the collider
	/// relative to the cargo transform.
	/// </summary>
	private float _yMeshOffset;

	private CraneCargoDescriptor _craneCargoDescriptor;

	/// <summary>
	/// Set at release and cleared at collect, so a zone stays highlighted after a correct drop
	/// until the next pickup.
	/// </summary>
	private bool _isCargoReleasedCorrectly;

	private Transform _hookTransform;

	private DownloadCargoZoneDescriptor _downloadCargoZoneDescriptor;

	public CraneCargoDescriptor CraneCargoDescriptor => _craneCargoDescriptor;

	private void Awake()
	{
		_craneCargoDescriptor = GetComponent<CraneCargoDescriptor>();
		_yMeshOffset = _craneCargoDescriptor.CargoCollider.transform.position.y;
	}

	public void FixedUpdate()
	{
		if (!_craneCargoDescriptor.IsInitialized)
		{
			return;
		}
		if (_craneCargoDescriptor.IsHooked)
		{
			// The cargo keeps the hook's X and Z and sits yOffset (default -1) from the hook in Y.
			_craneCargoDescriptor.CargoTransform.position = new Vector3(_hookTransform.position.x, _hookTransform.position.y + yOffset, _hookTransform.position.z);
			_craneCargoDescriptor.CargoCollider.transform.position = new Vector3(_hookTransform.position.x, _hookTransform.position.y + yOffset + _yMeshOffset, _hookTransform.position.z);
			_craneCargoDescriptor.CargoCollider.transform.rotation = _craneCargoDescriptor.CargoTransform.rotation;
			// Height is measured only while hooked and reads 0 otherwise.
			_craneCargoDescriptor.Height = CalculateHeight();
		}
		else
		{
			_craneCargoDescriptor.Height = 0f;
		}
		bool highlight = (_craneCargoDescriptor.IsHooked && IsCargoCompletelyInsideDownloadZone()) || _isCargoReleasedCorrectly;
		if (_downloadCargoZoneDescriptor != null)
		{
			_downloadCargoZoneDescriptor.SetHightlightMaterial(highlight);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (_craneCargoDescriptor.IsInitialized)
		{
			DownloadCargoZoneDescriptor component = other.GetComponent<DownloadCargoZoneDescriptor>();
			if (component != null)
			{
				// The most recently entered zone replaces any earlier one.
				_downloadCargoZoneDescriptor = component;
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (_craneCargoDescriptor.IsInitialized)
		{
			DownloadCargoZoneDescriptor component = other.GetComponent<DownloadCargoZoneDescriptor>();
			if (component != null)
			{
				// Leaving a zone removes its highlight here, because FixedUpdate only updates the
				// zone it still holds.
				component.SetHightlightMaterial(false);
				_downloadCargoZoneDescriptor = null;
			}
		}
	}

	public void CollectCargo(Transform hookTransform)
	{
		if (!_craneCargoDescriptor.IsInitialized)
		{
			return;
		}
		_isCargoReleasedCorrectly = false;
		_hookTransform = hookTransform;
		_craneCargoDescriptor.CargoCollider.gameObject.layer = _craneCargoDescriptor.LayerIfHooked;
		_craneCargoDescriptor.CargoCollider.transform.parent = _hookTransform;
		_craneCargoDescriptor.CargoRigidbody.useGravity = false;
		_craneCargoDescriptor.RopesGO.SetActive(true);
		SetTriggerDefaultMat();
		_craneCargoDescriptor.IsHooked = true;
	}

	public void ReleaseCargo()
	{
		if (!_craneCargoDescriptor.IsInitialized)
		{
			return;
		}
		// Checked before the hook is cleared and the collider re-parented, so the test uses the
		// cargo's position at the moment of release.
		_isCargoReleasedCorrectly = IsCargoCompletelyInsideDownloadZone();
		_hookTransform = null;
		_craneCargoDescriptor.CargoCollider.gameObject.layer = _craneCargoDescriptor.LayerIfNotHooked;
		_craneCargoDescriptor.CargoCollider.transform.parent = transform;
		_craneCargoDescriptor.CargoRigidbody.useGravity = true;
		_craneCargoDescriptor.RopesGO.SetActive(false);
		SetTriggerDefaultMat();
		_craneCargoDescriptor.IsHooked = false;
	}

	public bool IsHooked()
	{
		return _craneCargoDescriptor.IsHooked;
	}

	public bool IsCargoCompletelyInsideDownloadZone()
	{
		if (_downloadCargoZoneDescriptor == null)
		{
			return false;
		}
		Vector3[] boxCorners = GetBoxCorners(_craneCargoDescriptor.CargoTrigger.GetComponent<BoxCollider>());
		foreach (Vector3 position in boxCorners)
		{
			// ClosestPoint returns a point unchanged when it lies inside the zone collider, so any
			// moved corner means the box sticks out.
			if (_downloadCargoZoneDescriptor.DownloadZoneCollider.ClosestPoint(position) != position)
			{
				return false;
			}
		}
		return true;
	}

	private static Vector3[] GetBoxCorners(BoxCollider box)
	{
		Vector3 center = box.center;
		Vector3 extents = box.size * 0.5f;
		Transform transform = box.transform;
		Vector3[] corners = new Vector3[8];
		int corner = 0;
		// Each of i, j and k takes -1 and 1, giving all 8 corners; TransformPoint applies the
		// box's position, rotation and scale.
		for (int i = -1; i <= 1; i += 2)
		{
			for (int j = -1; j <= 1; j += 2)
			{
				for (int k = -1; k <= 1; k += 2)
				{
					Vector3 position = center + Vector3.Scale(new Vector3(i, j, k), extents);
					corners[corner++] = transform.TransformPoint(position);
				}
			}
		}
		return corners;
	}

	private float CalculateHeight()
	{
		// Casts straight down from the cargo base with unlimited range against the ground mask; a
		// miss reads as 0, the same as unhooked.
		if (Physics.Raycast(new Ray(_craneCargoDescriptor.Base.position, Vector3.down), out var hitInfo, float.PositiveInfinity, _whatIsGround))
		{
			return hitInfo.distance;
		}
		return 0f;
	}

	public void SetTriggerContactMat()
	{
		_craneCargoDescriptor.HookTriggerGO.material = _craneCargoDescriptor.HookInTriggerMat;
	}

	public void SetTriggerDefaultMat()
	{
		_craneCargoDescriptor.HookTriggerGO.material = _craneCargoDescriptor.TriggerDefaultMat;
	}

	/// <summary>
	/// Vertical gap between hook and cargo, applied in FixedUpdate while hooked.
	/// </summary>
	[SerializeField]
	private float yOffset = -1f;
}

/*
 * Keeps WatchTarget visible from this object by hiding the meshes between them each frame. Update
 * first re-enables the renderers it hid the frame before. It then casts along the line of sight,
 * exactly as far as the target, on OccluderMask, and disables each MeshRenderer it hits, recording
 * it for the next frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class HideObjects : MonoBehaviour
{
	public Transform WatchTarget;

	public LayerMask OccluderMask;

	private List<Transform> _LastTransforms;

	private void Start()
	{
		_LastTransforms = new List<Transform>();
	}

	private void Update()
	{
			if (_LastTransforms.Count > 0) {
				foreach (Transform lastTransform in _LastTransforms) {
					lastTransform.GetComponent<MeshRenderer>().enabled = true;
				}
				_LastTransforms.Clear();
			}

		RaycastHit[] hits = Physics.RaycastAll(transform.position, WatchTarget.transform.position - transform.position, Vector3.Distance(WatchTarget.transform.position, transform.position), OccluderMask);
		if (hits.Length > 0) {
			for (int i = 0; i < hits.Length; i++) {
				RaycastHit raycastHit = hits[i];
				// Hits on the target, or on anything whose root is the target, are skipped;
				// colliders without a MeshRenderer are only logged.
				if (raycastHit.collider.gameObject.transform != WatchTarget && raycastHit.collider.transform.root != WatchTarget) {
					MeshRenderer meshRenderer = raycastHit.collider.gameObject.GetComponent<MeshRenderer>();
					if (meshRenderer != null) {
						meshRenderer.enabled = false;
						_LastTransforms.Add(raycastHit.collider.gameObject.transform);
					} else {
						Debug.Log(raycastHit.collider.gameObject.name);
					}
				}
			}
		}
	}
}

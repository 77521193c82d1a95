/*
 * Each frame, casts a ray from this object toward the ball, out to DistanceToPlayer, and sets
 * alpha 0.8 on the material of every renderer it hits on the _Walls layers; the editor gizmo draws
 * the same ray.
 */
using UnityEngine;

public class ClearSight : MonoBehaviour {

	public LayerMask _Walls;
	public float DistanceToPlayer = 5.0f;


	void Update() {
		Vector3 direction = BallAttachmentController.Instance._BallTransform.position - transform.position;
		direction.Normalize();
        RaycastHit[] targets = Physics.RaycastAll(transform.position, direction, DistanceToPlayer, _Walls);
        foreach (RaycastHit target in targets){
            Renderer r = target.collider.renderer;
			if(r==null) {
				continue;
			}
			// Reading material gives this renderer its own material instance, so objects sharing
			// the original keep their color.
			Color color = r.material.color;
			color.a = 0.8f;
			r.material.color = color;
        }
	}

	void OnDrawGizmos()
	{
		// The editor draws gizmos outside play too, before any Awake has set Instance.
		if (BallAttachmentController.Instance == null) {
			return;
		}
		Vector3 direction = BallAttachmentController.Instance._BallTransform.position - transform.position;
		direction.Normalize();
		Gizmos.DrawRay(transform.position, direction * DistanceToPlayer);
	}
}

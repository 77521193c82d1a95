/*
 * Any collision with this object plays the ball's wall-hit sound.
 */
using UnityEngine;

public class CollisionController : MonoBehaviour {


	void OnCollisionEnter(Collision collision)
	{
		BallAttachmentController.Instance.HitWall();
	}

}

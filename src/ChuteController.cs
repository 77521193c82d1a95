/*
 * When a collider enters the trigger, hides the ball for one second, then brings it back at the
 * exit transform, moving along that transform's forward axis at 10 units per second.
 */
using UnityEngine;
using System.Collections;

public class ChuteController : MonoBehaviour {

	public Transform _ExitTransform;

	void OnTriggerEnter(Collider other)
	{
		// Any collider entering the trigger starts this, not only the ball.
		StartCoroutine(BallInChute());
	}

	IEnumerator BallInChute()
	{
		BallAttachmentController.Instance.PlayGoalInHoleAudio();
		BallAttachmentController.Instance.ResetBall();

		BallAttachmentController.Instance._BallTransform.gameObject.SetActive(false);

		CourseController.Instance._IdleTimer = 0;

		yield return new WaitForSeconds(1);

		BallAttachmentController.Instance._BallTransform.gameObject.SetActive(true);
		BallAttachmentController.Instance._BallTransform.position = _ExitTransform.position;

		BallAttachmentController.Instance._BallRigidBody.velocity = _ExitTransform.forward * 10;

	}

}

/*
 * Each frame, matches the ball attachment's rotation plus a quarter turn about local z, and bobs
 * the arrow along world y at 5 units per second, reversing once the timer passes one second.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour {

	Transform _Transform;
	Transform BallAttachmentControllerTransform;

	bool _Direction;
	float _Timer;

	// Use this for initialization
	void Start () {

		_Transform = transform;
		BallAttachmentControllerTransform = BallAttachmentController.Instance._Transform;

		_Direction = false;
		_Timer = 0;
	
	}

	
	// Update is called once per frame
	void Update () {
	
		_Transform.rotation = BallAttachmentControllerTransform.rotation;
		_Transform.Rotate(0, 0, 90);

		_Timer += Time.deltaTime;

		Vector3 position = _Transform.position;

		if (_Direction) {
			position.y += Time.deltaTime * 5;
			// Reversal waits until the timer exceeds one second, so each leg travels about five
			// units.
			if (_Timer > 1) {
				_Timer = 0;
				_Direction = !_Direction;
			}
		} else {
			position.y -= Time.deltaTime * 5;
			if (_Timer > 1) {
				_Timer = 0;
				_Direction = !_Direction;
			}
		}

		_Transform.position = position;


	}
}

using UnityEngine;

public class BallController : MonoBehaviour {

	Rigidbody _Rigidbody;

	Transform _Transform;


	// Use this for initialization
	void Start () {
		_Rigidbody = rigidbody;
		_Transform = transform;
	}
	
	// FixedUpdate is called once per physics step, so the pull does not depend on the frame rate
	void FixedUpdate () {
		// Pulls toward the world origin, taken as the planet centre, with strength 80.
		_Rigidbody.AddForce(_Transform.position.normalized * -80);	
	}
}

using UnityEngine;

public class BallController : MonoBehaviour {

	Rigidbody _Rigidbody;

	Transform _Transform;


	// Use this for initialization
	void Start () {
		_Rigidbody = rigidbody;
		_Transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Pulls toward the world origin, taken as the planet centre, with strength 80.
		_Rigidbody.AddForce(_Transform.position.normalized * -80);	
	}
}

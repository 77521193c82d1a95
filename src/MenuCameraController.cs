/*
 * Turns this object about the world Y axis at _RotateSpeed degrees per second, starting from 0.
 */
using UnityEngine;

public class MenuCameraController : MonoBehaviour
{
	private Transform _Transform;

	public float _RotateSpeed;

	public float _Angle;

	private void Start()
	{
		_Transform = transform;
		_Angle = 0f;
	}

	private void Update()
	{
		_Angle += Time.deltaTime * _RotateSpeed;
		// The clamp stops the angle at 360, so with a positive speed the turn ends after one
		// revolution.
		_Angle = Mathf.Clamp(_Angle, 0f, 360f);
		_Transform.rotation = Quaternion.Euler(0f, _Angle, 0f);
	}
}

/*
 * Follows the ball each frame and turns its own up axis to point away from the world origin, the
 * planet's center, unless _IsOverView is set. A static Instance lets other scripts reach the
 * ball's transform, rigidbody and sounds, launch the ball along this object's forward axis, and
 * play hit, goal, out-of-bounds and celebration audio. Awake caches components and then
 * deactivates its own game object, so LateUpdate does not run until something activates it again.
 */
using UnityEngine;
using System.Collections;

public class BallAttachmentController : MonoBehaviour {

	public static BallAttachmentController Instance;
	
	public Transform _Transform;
	
	public Transform _BallTransform;
	public Rigidbody _BallRigidBody;
	public AudioSource _BallAudioSource;
	public AudioSource _BallAttachmentAudioSource;
	public AudioClip _BallHit;
	public AudioClip _BallInGoal;
	
	public AudioClip _Ah;
	public AudioClip _Applause;
	public AudioClip _EagleHasLanded;

	public bool _IsOverView;
	public Camera _Camera;
	
	void Awake()
	{
		_IsOverView = false;
		
		_Transform = transform;
		Instance = this;
		
		// _BallTransform must be assigned before Awake, since the ball's AudioSource is read from
		// it.
		_BallAudioSource = _BallTransform.GetComponent<AudioSource>();
		_BallAttachmentAudioSource = GetComponent<AudioSource>();
		
		_Camera = GetComponentInChildren<Camera>();

		// Instance is set before deactivation, so other scripts can still reach this object while
		// it is hidden.
		gameObject.SetActive(false);

	}
	
	
	void LateUpdate() {
		
		if (!_IsOverView) {

			_Transform.position = _BallTransform.position;
			
			// grab a vector pointing outward from the planet
			Vector3 up = _Transform.position.normalized;

			// use the vector to determine  rotation
			Quaternion target = Quaternion.FromToRotation(_Transform.up, up) * _Transform.rotation;
			// Slerp clamps its factor, so any frame slower than 1/50 s snaps straight to the
			// target; at 60 fps the factor is about 0.83.
			_Transform.rotation = Quaternion.Slerp(_Transform.rotation, target, 50*Time.deltaTime);
			
		}
	}

	public void InitCamera()
	{
		_Transform.position = _BallTransform.position;
			
		// grab a vector pointing outward from the planet
		Vector3 up = _Transform.position.normalized;
			
		// use the vector to determine  rotation
		Quaternion target = Quaternion.FromToRotation(_Transform.up, up) * _Transform.rotation;
		// Unlike LateUpdate, this snaps to the outward rotation with no smoothing and ignores
		// _IsOverView.
		_Transform.rotation = target;

	}

	public void SetBall(HoleController holeController)
	{
		_BallAudioSource.volume = 0;
		_BallTransform.gameObject.active = true;
		_Transform.position = _BallTransform.position;
		_BallRigidBody.isKinematic = false;
	}
	
	public void AlignToHole(Transform holePosition, Vector3 up)
	{
		// The resulting forward axis is the direction HitBall later pushes the ball.
		_Transform.LookAt(holePosition, up);
		Debug.Log ("AlignToHole: " + _Transform.rotation);
	}
	
	public void HitBall(float power)
	{
		_BallAudioSource.volume = 1;
		_BallAudioSource.PlayOneShot(_BallHit);
		
		_BallRigidBody.isKinematic = false;
		// Impulse applies power as an immediate change in momentum, so the launch does not depend
		// on frame time.
		_BallRigidBody.AddForce(_Transform.forward * power, ForceMode.Impulse);

	}
	
	
	public void InGoal(bool holeInOne)
	{
		StartCoroutine(InGoalCoroutine(holeInOne));
	}
	IEnumerator InGoalCoroutine(bool holeInOne)
	{		
		_BallAudioSource.volume = 0.25f;
		_BallAudioSource.PlayOneShot(_BallInGoal);
		
		// The celebration clip starts only once the goal clip has finished.
		yield return new WaitForSeconds (_BallInGoal.length);
		
		if (holeInOne) {
			_BallAttachmentAudioSource.PlayOneShot(_Applause);
			yield return new WaitForSeconds (_Applause.length);
		} else {
			_BallAttachmentAudioSource.PlayOneShot(_EagleHasLanded);
			yield return new WaitForSeconds (_EagleHasLanded.length);
		}
	}
	
	public void HitWall()
	{
		// Skipping while the source plays stops rapid wall contacts from stacking hit sounds.
		if (!_BallAudioSource.isPlaying) {
			_BallAudioSource.volume = 1;
			_BallAudioSource.PlayOneShot(_BallHit);
		}
	}
	
	bool IsInLayerMask(GameObject obj, LayerMask layerMask)
	{
		// Builds a one-bit mask from the layer index; layer 8 gives 256, which matches only if
		// that bit is set in layerMask.
		int objLayerMask = (1 << obj.layer);
		if(((layerMask.value & objLayerMask) > 0))
		{
			return true;
		}
		
		return false;
	}
	
	public void OutOfBounds()
	{
		_BallAudioSource.volume = 1;
		_BallAudioSource.PlayOneShot(_Ah);
	}
	
	public void PlayGoalInHoleAudio()
	{
		_BallAudioSource.PlayOneShot(_BallInGoal);
	}
	
	public void ResetBall()
	{
		// Clears linear and angular velocity but leaves position and isKinematic unchanged.
		_BallRigidBody.velocity = Vector3.zero;
		_BallRigidBody.angularVelocity = Vector3.zero;
	}
}

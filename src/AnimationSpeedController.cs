/*
 * At start, sets every animation state's playback speed to _AnimationSpeed.
 */
using UnityEngine;

public class AnimationSpeedController : MonoBehaviour {

	public float _AnimationSpeed = 1f;

	void Start()
	{
		foreach(AnimationState state in animation)
		{
			state.speed = _AnimationSpeed;
		}
	}
}

/*
 * Forwards any trigger entry to the course controller, passing this goal's transform for matching.
 */
using UnityEngine;

public class GoalController : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		CourseController.Instance.IsInGoal(transform);
	}
}

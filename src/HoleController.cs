/*
 * Holds one hole's tee transform, goal transform and par, which is shown in the hole label.
 */
using UnityEngine;

public class HoleController : MonoBehaviour
{
	public Transform _Start;

	public Transform _End;

	public int _Par = 2;
}

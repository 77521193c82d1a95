// Stand-in for the FingerGestures drag: the move of the finger since the last frame.
using UnityEngine;

public class DragGesture
{
	public Vector2 DeltaMove;
}

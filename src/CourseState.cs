/// <summary>
/// The states of one round; Main comes first, so the course begins on the main menu.
/// </summary>
public enum CourseState
{
	Main,
	Pause,
	LevelSelection,
	WaitingToHit,
	OOB,
	InGoal,
	Moving
}

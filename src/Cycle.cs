using UnityEngine;

/// <summary>
/// Settings of one stage of the game, read by the parent SequenceGenerator: how many gestures, shouts and wrong
/// gestures a sequence has, on which gesture rails, with what delays, and how long the stage lasts.
/// </summary>
public class Cycle : MonoBehaviour
{
	public float lifetime = 30f;

	public int gesturesCountMin = 2;

	public int gesturesCountMax = 3;

	// At most gesturesCountMin, so that every shout finds a free step.
	public int shoutsCount = 1;

	public int wrongGesturesMin = 0;

	// Wrong gestures plus the correct one fit in the rails from leftRailRange to rightRailRange.
	public int wrongGesturesMax = 1;

	public int leftRailRange = 1;

	public int rightRailRange = 5;

	// In 0.2 second steps.
	public int gesturesDelayMin = 3;

	public int gesturesDelayMax = 5;
}

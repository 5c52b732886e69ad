/// <summary>
/// Holds the total score where it can be read outside the gameplay scene.
/// </summary>
public static class ScoreContainer
{
	public static int totalScore;
}

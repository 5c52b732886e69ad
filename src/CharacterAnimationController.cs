using UnityEngine;

/// <summary>
/// Plays the character's animations; each AnimationType names its animator state.
/// </summary>
public class CharacterAnimationController : MonoBehaviour
{
	private static CharacterAnimationController _instance;

	public static CharacterAnimationController instance
	{
		get { return _instance; }
	}

	public enum AnimationType
	{
		Salut,
		ChestBeat,
		Kiss,
		Wave,
		HandsUp,
		Happy
	}

	public Animator animator;

	void Start ()
	{
		_instance = this;
	}

	public void PlayAnimation(AnimationType type)
	{
		animator.Play(type.ToString(), -1, 0f);
	}
}

/*
 * Exposes the component through a static that is set in Start and is null until then, and plays
 * its particleHappy system on request.
 */
using UnityEngine;

/// <summary>
/// Plays the scene's particle effects.
/// </summary>
public class ParticlesController : MonoBehaviour
{
	private static ParticlesController _instance;

	public static ParticlesController instance
	{
		get { return _instance; }
	}

	public ParticleSystem particleHappy;

	void Start ()
	{
		_instance = this;
	}

	public void PlayParticleHappy()
	{
		particleHappy.Play();
	}
}

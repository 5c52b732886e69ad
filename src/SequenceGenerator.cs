/*
 * Runs rounds of handles on five gesture rails and three shout rails, using Cycle components found
 * among its children as difficulty settings. One coroutine walks the cycles in order: it makes a
 * cycle current, waits until a round reads it, then keeps it for its lifetime. A round picks a
 * gesture count and scatters the shouts over distinct slots. For each slot it spawns false handles
 * and one real handle on distinct gesture rails and plays the matching animation. When all gesture
 * rails are empty it celebrates and starts the next round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SequenceGenerator : MonoBehaviour
{
	public Rail railQ;

	public Rail railW;

	public Rail railE;

	public Rail railR;

	public Rail railT;

	public Rail railLeft;

	public Rail railUp;

	public Rail railRight;

	public int geturesCountMin = 2;

	public int gesturesCountMax = 3;

	/// <summary>
	/// Indices 0 to 4 hold rails Q to T and are also the keys of _railToAnimationMap.
	/// </summary>
	private readonly Rail[] gesturesRails = new Rail[5];

	private readonly Rail[] shoutsRails = new Rail[3];

	private readonly Dictionary<int, CharacterAnimationController.AnimationType> _railToAnimationMap =
		new Dictionary<int, CharacterAnimationController.AnimationType>()
		{
			{0, CharacterAnimationController.AnimationType.Salut},
			{1, CharacterAnimationController.AnimationType.ChestBeat},
			{2, CharacterAnimationController.AnimationType.Kiss},
			{3, CharacterAnimationController.AnimationType.Wave},
			{4, CharacterAnimationController.AnimationType.HandsUp},
		};

	private Cycle[] cycles;

	private Cycle currentCycle;

	private float cycleStartTime;

	/// <summary>
	/// Set by each round so that CoIterateCycles can start timing the current cycle's lifetime.
	/// </summary>
	private bool wasUsed;

	private void Start ()
	{
		gesturesRails[0] = railQ;
		gesturesRails[1] = railW;
		gesturesRails[2] = railE;
		gesturesRails[3] = railR;
		gesturesRails[4] = railT;
		shoutsRails[0] = railLeft;
		shoutsRails[1] = railUp;
		shoutsRails[2] = railRight;

		// Passing true includes inactive children.
		cycles = GetComponentsInChildren<Cycle>(true);
		StartCoroutine(CoIterateCycles());
		// StartCoroutine runs CoIterateCycles up to its first yield right away, so currentCycle is
		// set before any round reads it.
		StartCoroutine(CoWaitAndStart());
	}

	private IEnumerator CoWaitAndStart()
	{
		yield return new WaitForSeconds(1f);
		GenerateSequence();
	}

	private IEnumerator CoIterateCycles()
	{
		foreach (var itCycle in cycles)
		{
			wasUsed = false;
			currentCycle = itCycle;
			while (!wasUsed)
			{
				yield return null;
			}
			// Rounds started during this wait reuse the same cycle. After the last cycle the loop
			// ends and that cycle stays current.
			yield return new WaitForSeconds(itCycle.lifetime);
		}
	}

	public void GenerateSequence()
	{
		StartCoroutine(CoGenerateSequence());
	}

	private IEnumerator CoGenerateSequence()
	{
		wasUsed = true;
		var cycle = currentCycle;
		// The int overload of Random.Range excludes its maximum, so the +1 makes it inclusive: min
		// 2 and max 3 give 2 or 3.
		var numberOfGestures = Random.Range(cycle.gesturesCountMin, cycle.gesturesCountMax + 1);
		var shoutsCount = cycle.shoutsCount;

		var shoutsPlaces = new bool[numberOfGestures];

		// shouts distribution
		for (var i = 0; i < shoutsCount; i++)
		{
			var isSuccess = false;
			// Picks slots again until it finds a free one, so the loop only ends when shoutsCount
			// is at most numberOfGestures.
			while(!isSuccess)
			{
				var randomId = Random.Range(0, numberOfGestures);
				if (!shoutsPlaces[randomId])
				{
					isSuccess = true;
					shoutsPlaces[randomId] = true;
				}
			}
		}
		
		for (var i = 0; i < numberOfGestures; i++)
		{
			if (shoutsPlaces[i])
			{
				var shoutId = Random.Range(0, shoutsRails.Length);
				shoutsRails[shoutId].SpawnHandle();
			}

            // Rebuilt for every slot, so rails are distinct within one slot but can repeat across
            // slots.
            var occupiedRails = new bool[gesturesRails.Length];
			
			var falseGesturesNumber = Random.Range(cycle.wrongGesturesMin, cycle.wrongGesturesMax + 1);
			for (var j = 0; j < falseGesturesNumber; j++)
			{
				var isSuccess = false;
				var falseGestureId = 0;
				while (!isSuccess)
				{
					// Indices run from leftRailRange-1 to rightRailRange-1. Left 2 and right 4
					// give indices 1 to 3 (rails W, E, R). The range must hold more rails than
					// false gestures, or the real gesture search never ends.
					falseGestureId = Random.Range(cycle.leftRailRange - 1, cycle.rightRailRange);
					if (!occupiedRails[falseGestureId])
					{
						isSuccess = true;
						occupiedRails[falseGestureId] = true;
					}
				}
				gesturesRails[falseGestureId].SpawnFalseHandle();
			}
			var gestureId = 0;
			var isSuccessG = false;
			while (!isSuccessG)
			{
				gestureId = Random.Range(cycle.leftRailRange - 1, cycle.rightRailRange);
				if (!occupiedRails[gestureId])
				{
					isSuccessG = true;
					occupiedRails[gestureId] = true;
				}
			}
			
			// The animation follows the real gesture's rail index, not the false ones.
			CharacterAnimationController.instance.PlayAnimation(_railToAnimationMap[gestureId]);
			gesturesRails[gestureId].SpawnHandle();
			var delay = Random.Range(cycle.gesturesDelayMin, cycle.gesturesDelayMax + 1);
			// Each delay step is 0.2 seconds, so a delay of 3 waits 0.6 seconds.
			yield return new WaitForSeconds(delay * 0.2f);
		}
		StartCoroutine(CoCheckCompletion());
	}

	private IEnumerator CoCheckCompletion()
	{
		var readyCount = gesturesRails.Length;
		var counter = 0;
		// Counts the empty gesture rails each frame and stops only when all five are empty in the
		// same frame. Shout rails are not checked.
		while (counter != readyCount)
		{
			counter = 0;
			foreach (var itRail in gesturesRails)
			{
				if (!itRail.HasHandles())
				{
					counter++;
				}
			}
			yield return null;
		}
		CharacterAnimationController.instance.PlayAnimation(CharacterAnimationController.AnimationType.Happy);
		ParticlesController.instance.PlayParticleHappy();
		yield return new WaitForSeconds(1f);
		WomboComboShower.instance.ShowGreetingsComplete();
		// Starts the next round, so rounds follow one another with no end.
		GenerateSequence();
	}

	/// <summary>
	/// Spawns a handle on each of the eight rails in a fixed order, waiting half a second to one
	/// second between spawns, with no end.
	/// </summary>
	private IEnumerator CoSampleSequence()
	{
		while (true)
		{
			railQ.SpawnHandle();
			yield return new WaitForSeconds(Random.Range(0.5f, 1f));
			railW.SpawnHandle();
			yield return new WaitForSeconds(Random.Range(0.5f, 1f));
			railE.SpawnHandle();
			yield return new WaitForSeconds(Random.Range(0.5f, 1f));
			railR.SpawnHandle();
			yield return new WaitForSeconds(Random.Range(0.5f, 1f));
			railT.SpawnHandle();
			yield return new WaitForSeconds(Random.Range(0.5f, 1f));
			railLeft.SpawnHandle();
			yield return new WaitForSeconds(Random.Range(0.5f, 1f));
			railUp.SpawnHandle();
			yield return new WaitForSeconds(Random.Range(0.5f, 1f));
			railRight.SpawnHandle();
			yield return new WaitForSeconds(Random.Range(0.5f, 1f));
		}
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One lane: each handle reaches the hit line travelTime after it spawns, and a press of the rail's key within
/// hitWindow of the line takes the first handle; a real handle that passes the window is missed.
/// </summary>
public class Rail : MonoBehaviour
{
	public KeyCode key;

	public float travelTime = 2f;

	public float hitWindow = 0.5f;

	public float perfectPercent = 0.8f;

	private readonly Queue<(float spawnTime, bool isReal)> _handles = new Queue<(float spawnTime, bool isReal)>();

	public void SpawnHandle()
	{
		_handles.Enqueue((Time.time, true));
	}

	public void SpawnFalseHandle()
	{
		_handles.Enqueue((Time.time, false));
	}

	public bool HasHandles()
	{
		return _handles.Count > 0;
	}

	void Update ()
	{
		if (HasHandles() && OffsetFromLine() > hitWindow && _handles.Dequeue().isReal)
		{
			ScoreController.instance.OnMissedHit();
		}
		if (!Input.GetKeyDown(key))
		{
			return;
		}
		if (!HasHandles() || Math.Abs(OffsetFromLine()) > hitWindow)
		{
			ScoreController.instance.OnHitNothing();
			return;
		}
		var hitPercent = 1f - Math.Abs(OffsetFromLine()) / hitWindow;
		if (!_handles.Dequeue().isReal)
		{
			ScoreController.instance.OnMissedHit();
		}
		else if (hitPercent >= perfectPercent)
		{
			ScoreController.instance.OnPerfectHit();
		}
		else
		{
			ScoreController.instance.OnNormalHit(hitPercent);
			WomboComboShower.instance.ShowHitPercent(hitPercent);
		}
	}

	/// <summary>
	/// Seconds the first handle is past the hit line; negative while it is still coming.
	/// </summary>
	private float OffsetFromLine()
	{
		return Time.time - _handles.Peek().spawnTime - travelTime;
	}
}

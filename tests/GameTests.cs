using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes frame by frame through the engine stand-in and reads what they show.
/// </summary>
public class GameTests
{
	/// <summary>
	/// 0.125 is exact in binary, so summed frames land on 2.0 or 2.25 with no drift.
	/// </summary>
	private const float FrameTime = 0.125f;

	private readonly StringWriter _shown = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so every test registers scenes and captures
	/// output afresh.
	/// </summary>
	public GameTests ()
	{
		Program.RegisterScenes();
		Console.SetOut(_shown);
	}

	[Fact]
	public void PlayButtonLoadsGameplay ()
	{
		SceneManager.LoadScene("start");
		Program.startScreen.OnPlayButtonPressed();
		Engine.Step(FrameTime);
		Assert.Equal("0", LastShown("Total"));
	}

	[Fact]
	public void SequenceScoresItsGestureKeyAndEndsWithNiceBeforeTheNext ()
	{
		StartGameplay();
		// Steps at most 100 frames until the character plays its first gesture.
		for (var frames = 0; frames < 100 && !_shown.ToString().Contains("Character plays "); frames++)
		{
			Engine.Step(FrameTime);
		}
		var gesture = Regex.Match(_shown.ToString(), "Character plays (\\w+)").Groups[1].Value;
		// The gesture's AnimationType value indexes Program.rails, and that rail's key is pressed
		// 2 s later.
		Wait(2f, Program.rails[(int)Enum.Parse<CharacterAnimationController.AnimationType>(gesture)].key);
		Assert.Equal("Perfect Hit! COMBO 1", LastShown("WomboCombo"));

		var shoutSpawned = false;
		for (var frames = 0; frames < 200 && LastShown("WomboCombo") != "Nice!!~"; frames++)
		{
			Engine.Step(FrameTime);
			// Rails from index 5 on are the shout rails.
			shoutSpawned |= Program.rails.Skip(5).Any(rail => rail.HasHandles());
		}
		Assert.True(shoutSpawned);
		var shown = _shown.ToString();
		var nice = shown.IndexOf("WomboCombo: Nice!!~");
		Assert.InRange(shown.IndexOf("Character plays Happy"), 0, nice);
		Assert.InRange(shown.IndexOf("HappyParticles plays"), 0, nice);
		Assert.Matches("Character plays (?!Happy)", shown.Substring(nice));
	}

	[Theory]
	[InlineData(2f, "Perfect Hit! COMBO 1", "100", "1.1", "1")]
	[InlineData(2.25f, "Hit 50%", "50", "1.0", "0")]
	public void PressNearTheLineScoresItsHitPercent (float pressAfter, string feedback, string score, string multiplier, string combo)
	{
		// The handle spawns one frame in. Pressing after 2.25 s puts it 0.25 s past the line,
		// which gives 1 - 0.25/0.5 = 50%.
		StartGameplay()[0].SpawnHandle();
		Wait(pressAfter, KeyCode.Q);
		Assert.Equal(feedback, LastShown("WomboCombo"));
		Assert.Equal(score, LastShown("Score"));
		Assert.Equal(multiplier, LastShown("Multiplier"));
		Assert.Equal(combo, LastShown("Combo"));
	}

	/// <summary>
	/// After a perfect hit on rail Q (100 pending at 1.1), a second handle, real or false or none, is pressed or
	/// left to pass.
	/// </summary>
	[Theory]
	[InlineData(null, true, 110, 0)]
	[InlineData(false, true, 110, 0)]
	[InlineData(true, false, 110, 0)]
	[InlineData(false, false, 0, 1)]
	public void BadResultsBankThePendingScoreAtTheMultiplier (bool? secondIsReal, bool press, int total, int combo)
	{
		var railQ = StartGameplay()[0];
		railQ.SpawnHandle();
		// Zero loop frames plus one, so the second handle spawns 0.125 s after the first and
		// reaches the line one frame later.
		Wait(FrameTime);
		if (secondIsReal == true)
		{
			railQ.SpawnHandle();
		}
		if (secondIsReal == false)
		{
			railQ.SpawnFalseHandle();
		}
		Wait(2f - FrameTime, KeyCode.Q);
		if (press)
		{
			Wait(FrameTime, KeyCode.Q);
		}
		else
		{
			// Six frames reach 0.75 s past the first line. A real second handle is 0.625 s past
			// its line, beyond hitWindow, so it is missed.
			Wait(0.75f);
		}
		Assert.Equal(total, ScoreContainer.totalScore);
		Assert.Equal(combo, ScoreController.instance.combo);
	}

	[Fact]
	public void NormalHitBanksAtTheMultiplierBeforeResettingIt ()
	{
		StartGameplay();
		ScoreController.instance.OnPerfectHit();
		ScoreController.instance.OnPerfectHit();
		ScoreController.instance.OnPerfectHit();
		ScoreController.instance.OnNormalHit(0.75f);
		Assert.Equal("390", LastShown("Total"));
		Assert.Equal("75", LastShown("Score"));
		Assert.Equal("1.0", LastShown("Multiplier"));
		Assert.Equal("0", LastShown("Combo"));
	}

	private Rail[] StartGameplay ()
	{
		SceneManager.LoadScene("gameplay");
		Engine.Step(FrameTime);
		return Program.rails;
	}

	/// <summary>
	/// Runs frames for the given seconds, pressing keys in the last one.
	/// </summary>
	private static void Wait (float seconds, params KeyCode[] keys)
	{
		// Wait(2f) runs 15 plain frames plus 1 with keys, making 16 × 0.125 = 2 s.
		for (var time = FrameTime; time < seconds; time += FrameTime)
		{
			Engine.Step(FrameTime);
		}
		Engine.Step(FrameTime, keys);
	}

	/// <summary>
	/// The last text that the named object showed.
	/// </summary>
	private string LastShown (string name)
	{
		// Text prints only when its value changes, so the last match is the current value. Last()
		// throws if the object never printed.
		return Regex.Matches(_shown.ToString(), "^" + name + ": (.*)$", RegexOptions.Multiline).Last().Groups[1].Value;
	}
}

/*
 * Runs the game in a console. It registers the scene builders, loads the start scene, waits for a
 * line of input, presses the start screen's play button, then steps frames until Escape. Each turn
 * of the loop drains the pending keys, steps the engine by the real seconds elapsed and sleeps 20
 * ms. The builders must be registered before LoadScene runs, because it looks them up by name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part in the terminal: builds the scenes as the editor saved them, runs the frames in real time
/// and hands the keys pressed on to Input.
/// </summary>
public static class Program
{
	public static StartSceneController startScreen;

	// Q W E R T, then Left Up Right.
	public static Rail[] rails;

	/// <summary>
	/// The index order here sets the order of rails and decides which SequenceGenerator field each
	/// rail is written to.
	/// </summary>
	private static readonly KeyCode[] _railKeys =
	{
		KeyCode.Q, KeyCode.W, KeyCode.E, KeyCode.R, KeyCode.T, KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.RightArrow
	};

	/// <summary>
	/// Registers the scenes "start" and "gameplay".
	/// </summary>
	public static void RegisterScenes ()
	{
		SceneManager.builders["start"] = () => startScreen = new GameObject("Start").AddComponent<StartSceneController>();
		SceneManager.builders["gameplay"] = BuildGameplay;
	}

	private static void BuildGameplay ()
	{
		var score = new GameObject("Scoreboard").AddComponent<ScoreController>();
		Serialize(score, "_currentScoreCounter", new GameObject("Score").AddComponent<Text>());
		Serialize(score, "_multiplierCounter", new GameObject("Multiplier").AddComponent<Text>());
		Serialize(score, "_totalScoreCounter", new GameObject("Total").AddComponent<Text>());
		Serialize(score, "_comboCounter", new GameObject("Combo").AddComponent<Text>());

		var shower = new GameObject("WomboCombo").AddComponent<WomboComboShower>();
		shower.animator = shower.gameObject.AddComponent<Animator>();
		shower.wombotext = shower.gameObject.AddComponent<Text>();
		var character = new GameObject("Character").AddComponent<CharacterAnimationController>();
		character.animator = character.gameObject.AddComponent<Animator>();
		var particles = new GameObject("HappyParticles").AddComponent<ParticlesController>();
		particles.particleHappy = particles.gameObject.AddComponent<ParticleSystem>();

		var sequence = new GameObject("Sequence").AddComponent<SequenceGenerator>();
		rails = new Rail[_railKeys.Length];
		for (var i = 0; i < rails.Length; i++)
		{
			rails[i] = new GameObject("Rail " + _railKeys[i]).AddComponent<Rail>();
			rails[i].key = _railKeys[i];
			// The field name drops "Arrow", so Q gives railQ and LeftArrow gives railLeft; a name
			// the type lacks makes Serialize throw.
			Serialize(sequence, "rail" + _railKeys[i].ToString().Replace("Arrow", ""), rails[i]);
		}
		// Both cycles are children of Sequence, and a children search of it lists easy before
		// hard, because objects are walked in creation order.
		new GameObject("Cycle easy", sequence.gameObject).AddComponent<Cycle>();
		var hard = new GameObject("Cycle hard", sequence.gameObject).AddComponent<Cycle>();
		hard.gesturesCountMin = 3;
		hard.gesturesCountMax = 4;
		hard.shoutsCount = 2;
		hard.wrongGesturesMin = 1;
		hard.wrongGesturesMax = 2;
		// Delays count 0.2 second steps, so 2 to 4 means 0.4 to 0.8 seconds; shoutsCount 2 stays
		// within gesturesCountMin 3.
		hard.gesturesDelayMin = 2;
		hard.gesturesDelayMax = 4;
	}

	/// <summary>
	/// Sets a field by name, as the engine's loader sets the fields a scene saved.
	/// </summary>
	private static void Serialize (object target, string field, object value)
	{
		var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		// GetField returns null for an unknown name, so a misspelled field fails here with a
		// NullReferenceException.
		target.GetType().GetField(field, flags).SetValue(target, value);
	}

	private static void Main ()
	{
		RegisterScenes();
		SceneManager.LoadScene("start");
		Console.WriteLine("Handles come down the gesture rails Q W E R T and the shout rails Left Up Right.");
		Console.WriteLine("When the character plays a gesture, its rail's handle reaches the line 2 seconds later:");
		Console.WriteLine("Salut Q, ChestBeat W, Kiss E, Wave R, HandsUp T. Press a rail's key as its handle gets there.");
		Console.WriteLine("Press Enter to play, Escape to quit.");
		Console.ReadLine();
		startScreen.OnPlayButtonPressed();
		var clock = Stopwatch.StartNew();
		var lastTime = 0f;
		while (true)
		{
			var keys = new List<KeyCode>();
			// KeyAvailable throws when input is redirected, so in that case no keys are read.
			while (!Console.IsInputRedirected && Console.KeyAvailable)
			{
				var pressed = Console.ReadKey(true).Key.ToString();
				if (pressed == "Escape")
				{
					return;
				}
				// Console key names such as Q or LeftArrow match KeyCode names; other keys are
				// dropped, since Enum.Parse would throw on them.
				if (Enum.IsDefined(typeof(KeyCode), pressed))
				{
					keys.Add(Enum.Parse<KeyCode>(pressed));
				}
			}
			// Time.time gets the sum of these deltas, so it follows the stopwatch: turns at 1.00
			// and 1.02 seconds step 0.02.
			var time = (float)clock.Elapsed.TotalSeconds;
			Engine.Step(time - lastTime, keys.ToArray());
			lastTime = time;
			Thread.Sleep(20);
		}
	}
}

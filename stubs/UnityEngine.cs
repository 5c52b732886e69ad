// A plain stand-in for the Unity engine, not the engine: only what the game's scripts call, and the engine's frame
// step that calls them. In place of the renderer, Text, Animator and ParticleSystem print what they show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Marks a private field that the scene's loader sets.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	/// <summary>
	/// The keys of the eight rails.
	/// </summary>
	public enum KeyCode
	{
		Q, W, E, R, T, LeftArrow, UpArrow, RightArrow
	}

	/// <summary>
	/// An object of the current scene, holding its components; parent makes it a child of another.
	/// </summary>
	public class GameObject
	{
		public string name;

		public GameObject parent;

		internal readonly List<Component> components = new List<Component>();

		public GameObject (string name, GameObject parent = null)
		{
			this.name = name;
			this.parent = parent;
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		internal IEnumerable<GameObject> WithChildren ()
		{
			return new[] { this }.Concat(Engine.objects.Where(o => o.parent == this).SelectMany(o => o.WithChildren()));
		}
	}

	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component
	{
		public GameObject gameObject;

		/// <summary>
		/// Prints what the renderer would show, after the object's name.
		/// </summary>
		protected void Show (string what)
		{
			Console.WriteLine(gameObject.name + what);
		}
	}

	/// <summary>
	/// A script: the frame step calls its Start once, then its Update each frame, and resumes its coroutines.
	/// </summary>
	public class MonoBehaviour : Component
	{
		internal bool started;

		private readonly List<Coroutine> _coroutines = new List<Coroutine>();

		/// <summary>
		/// Runs routine up to its first yield now, and on from each yield when the frame step finds it due.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			var coroutine = new Coroutine(routine);
			if (coroutine.Advance())
			{
				_coroutines.Add(coroutine);
			}
		}

		/// <summary>
		/// The T components of this object and of its children, depth first; every object is active here.
		/// </summary>
		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			return gameObject.WithChildren().SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		internal void Call (string message)
		{
			var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			GetType().GetMethod(message, flags, null, Type.EmptyTypes, null)?.Invoke(this, null);
		}

		internal void ResumeCoroutines ()
		{
			foreach (var coroutine in _coroutines.ToList())
			{
				if (coroutine.IsDue() && !coroutine.Advance())
				{
					_coroutines.Remove(coroutine);
				}
			}
		}
	}

	/// <summary>
	/// A running coroutine and when it goes on: the next frame after a null, once its time has passed after a
	/// WaitForSeconds.
	/// </summary>
	internal class Coroutine
	{
		private readonly IEnumerator _routine;

		private int _resumeFrame;

		private float _resumeTime;

		public Coroutine (IEnumerator routine)
		{
			_routine = routine;
		}

		/// <summary>
		/// Runs to the next yield; false once the routine has ended.
		/// </summary>
		public bool Advance ()
		{
			if (!_routine.MoveNext())
			{
				return false;
			}
			_resumeFrame = Engine.frame + 1;
			var wait = _routine.Current as WaitForSeconds;
			_resumeTime = wait == null ? 0f : Time.time + wait.seconds;
			return true;
		}

		public bool IsDue ()
		{
			return Engine.frame >= _resumeFrame && Time.time >= _resumeTime;
		}
	}

	/// <summary>
	/// Yielded by a coroutine to wait that many seconds.
	/// </summary>
	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The engine's part: the current scene's objects and the frame step.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();

		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		internal static int frame;

		/// <summary>
		/// Runs one frame, deltaTime seconds after the last, in which keys were pressed: Start on each new
		/// behaviour, then Update on each, then the coroutines that are due.
		/// </summary>
		public static void Step (float deltaTime, params KeyCode[] keys)
		{
			frame++;
			Time.time += deltaTime;
			keysDown.UnionWith(keys);
			var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (var behaviour in behaviours)
			{
				behaviour.Call("Update");
			}
			foreach (var behaviour in behaviours)
			{
				behaviour.ResumeCoroutines();
			}
			keysDown.Clear();
		}
	}

	/// <summary>
	/// The time at the start of this frame, in seconds.
	/// </summary>
	public static class Time
	{
		public static float time { get; internal set; }
	}

	/// <summary>
	/// The keys pressed in this frame.
	/// </summary>
	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.keysDown.Contains(key);
		}
	}

	/// <summary>
	/// Random numbers: ints from min up to but not including max, floats from min to max.
	/// </summary>
	public static class Random
	{
		private static readonly System.Random _random = new System.Random();

		public static int Range (int min, int max)
		{
			return _random.Next(min, max);
		}

		public static float Range (float min, float max)
		{
			return min + (float)_random.NextDouble() * (max - min);
		}
	}

	/// <summary>
	/// Plays an animation state; prints it, as the renderer would show it.
	/// </summary>
	public class Animator : Component
	{
		public void Play (string stateName, int layer, float normalizedTime)
		{
			Show(" plays " + stateName);
		}
	}

	/// <summary>
	/// Plays a particle effect; prints it, as the renderer would show it.
	/// </summary>
	public class ParticleSystem : Component
	{
		public void Play ()
		{
			Show(" plays");
		}
	}

	/// <summary>
	/// A sound; nothing plays it here. As in Unity, it is made with Create and not with new.
	/// </summary>
	public class AudioClip
	{
		private AudioClip ()
		{
		}

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip();
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>
	/// A UI text; prints its text whenever that changes, as the renderer would show it.
	/// </summary>
	public class Text : Component
	{
		private string _text;

		public string text
		{
			get { return _text; }
			set
			{
				if (value != _text)
				{
					_text = value;
					Show(": " + value);
				}
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Loads a scene by name: the current scene's objects give way to those its registered builder makes.
	/// </summary>
	public static class SceneManager
	{
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

		public static void LoadScene (string sceneName)
		{
			Engine.objects.Clear();
			builders[sceneName]();
		}
	}
}

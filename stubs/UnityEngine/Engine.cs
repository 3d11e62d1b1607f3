// A stand-in for the Unity engine: its loop, with coroutines, Invoke, Time and Input. The host calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator body;
			public float resumeAt;
		}

		private static List<Routine> routines = new List<Routine>();
		private static List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		private static int frame;

		// One frame of Time.fixedDeltaTime: Start, FixedUpdate and Update of the behaviours on active objects,
		// then the coroutines and Invokes that are due; the frame's mouse press and release then clear.
		public static void Frame()
		{
			frame++;
			Time.time = (float)(frame * (double)Time.fixedDeltaTime);
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in GameObject.all.ToArray())
				if (gameObject.activeInHierarchy)
					foreach (Component component in gameObject.components)
						if (component is MonoBehaviour behaviour)
							behaviours.Add(behaviour);
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			behaviours.ForEach(behaviour => Call(behaviour, "FixedUpdate"));
			behaviours.ForEach(behaviour => Call(behaviour, "Update"));
			foreach (Routine routine in routines.ToArray())
				if (routines.Contains(routine) && IsDue(routine.resumeAt))
					Step(routine);
			foreach (var invoke in invokes.ToArray())
				if (IsDue(invoke.due))
				{
					invokes.Remove(invoke);
					Call(invoke.owner, invoke.method);
				}
			Input.mouseButtonDown = Input.mouseButtonUp = false;
		}

		// Empties the scene and starts time again.
		public static void Clear()
		{
			GameObject.all.Clear();
			routines.Clear();
			invokes.Clear();
			frame = 0;
			Time.time = 0;
			Input.acceleration = Input.mousePosition = new Vector3(0, 0, 0);
			Input.mouseButtonDown = Input.mouseButtonUp = false;
		}

		internal static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.GetTypeArray(args))?.Invoke(target, args);
		}

		// Only a coroutine started by its method's name can be stopped by that name.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string method = null)
		{
			Routine routine = new Routine { owner = owner, body = body, method = method };
			routines.Add(routine);
			Step(routine);
		}

		internal static void StopCoroutine(MonoBehaviour owner, string method)
		{
			routines.RemoveAll(routine => routine.owner == owner && routine.method == method);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add((owner, method, Time.time + delay));
		}

		private static void Step(Routine routine)
		{
			if (!routine.body.MoveNext())
				routines.Remove(routine);
			else
				routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		private static bool IsDue(float time) { return Time.time >= time - 0.001f; }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time;
		public static float fixedDeltaTime = 0.02f;
	}

	// The host sets these for the current frame.
	public static class Input
	{
		public static Vector3 acceleration, mousePosition;
		public static bool mouseButtonDown, mouseButtonUp;
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseButtonUp; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}

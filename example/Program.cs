/*
 * Reads commands from standard input, one per line, and plays the run with them: a swipe word,
 * wait, tilt, set or call. Main builds the scene, marks the run active and calls StartGame. For
 * each line that is not blank, Do applies the command and Main prints either a Status snapshot or
 * the line back as unknown. set and call reach PlayerControler's public fields and methods by
 * reflection, and Parse turns the text argument into the type they need.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds the scene, starts a run as the menu's Play would, and plays it from lines on standard input.
/// </summary>
public class Program
{
	/// <summary>
	/// Each drag is 100 pixels, twice SwipeControls' default 50-pixel minimum, so it registers as a
	/// swipe.
	/// </summary>
	private static Dictionary<string, Vector3> Swipes = new Dictionary<string, Vector3>
	{
		["up"] = new Vector3(0, 100, 0), ["down"] = new Vector3(0, -100, 0), ["left"] = new Vector3(-100, 0, 0), ["right"] = new Vector3(100, 0, 0),
	};
	/// <summary>
	/// Only these animator bools are checked for the anim list, and they are listed in this order.
	/// </summary>
	private static string[] AnimatorBools = { "Run", "Jump", "Jump1", "Jump2", "Duck", "Trip", "SlideLeft", "SlideRight", "Death", "Fly" };

	public static void Main()
	{
		// Float parsing and the status format then use a dot as the decimal point, whatever the
		// machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scene.Build();
		GameController.instance._GameState._GameActive = true;
		PlayerControler.instance.StartGame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Repeated spaces count as one, and a blank line prints nothing.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0)
				Console.WriteLine(Do(words) ? Status() : "unknown: " + line);
		}
	}

	private static bool Do(string[] words)
	{
		PlayerControler hPlayer = PlayerControler.instance;
		string word = words[0], argument = words.Length > 1 ? words[1] : null;
		// A swipe word followed by anything falls through to unknown.
		if (Swipes.TryGetValue(word, out Vector3 v3Drag) && argument == null)
			Scene.Swipe(v3Drag);
		else if (word == "wait" && float.TryParse(argument, out float seconds))
			Scene.Run(seconds);
		else if (word == "tilt" && float.TryParse(argument, out float x))
			Input.acceleration = new Vector3(x, 0, 0);
		else if (word == "set" && words.Length == 3 && typeof(PlayerControler).GetField(argument) is FieldInfo field)
			field.SetValue(hPlayer, Parse(words[2], field.FieldType));
		else if (word == "call" && argument != null && typeof(PlayerControler).GetMethod(argument) is MethodInfo method && method.GetParameters().Length == words.Length - 2)
			method.Invoke(hPlayer, words.Length == 3 ? new object[] { Parse(words[2], method.GetParameters()[0].ParameterType) } : null);
		else
			return false;
		// Only a recognised command reaches here, and Main then prints the status.
		return true;
	}

	private static object Parse(string text, Type type)
	{
		// Enum values are given by member name; anything else goes through Convert.ChangeType, so
		// text that does not convert throws out of Do and ends Main.
		return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type);
	}

	private static string Status()
	{
		PlayerControler hPlayer = PlayerControler.instance;
		Vector3 v3Position = hPlayer.transform.position;
		Animator aPlayer = hPlayer.GetComponentInChildren<Animator>();
		// Time has two decimals and positions and speed one; hints lists the active tutorial hints
		// and sounds lists the playing sources, both by object name.
		return string.Format("t={0:0.00} pos=({1:0.0}, {2:0.0}, {3:0.0}) speed={4:0.0} air={5} anim=[{6}] played={7} evict={8} fly={9} undie={10} shield={11} dead={12} turn={13} hints=[{14}] sounds=[{15}]",
			Time.time, v3Position.x, v3Position.y, v3Position.z, hPlayer.fCurrentWalkSpeed, hPlayer.isInAir(),
			string.Join(",", Array.FindAll(AnimatorBools, name => aPlayer.GetBool(name))), aPlayer.lastPlayed,
			hPlayer._IsEvict, hPlayer._IsFly, hPlayer._IsUndie, hPlayer._IsDefence, GameController.instance._GameState._IsDie, hPlayer._TurnDirection,
			string.Join(",", Scene.Hints.FindAll(goHint => goHint.activeSelf).ConvertAll(goHint => goHint.name)),
			string.Join(",", Scene.Sounds.FindAll(hSound => hSound.isPlaying).ConvertAll(hSound => hSound.gameObject.name)));
	}
}

// The start: loads scene 0, then takes the player's taps and keys from standard input, one command a
// line, and runs the frames (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Loading is only queued by LoadLevel, so this one frame is what builds scene 0 and sends
		// Awake, OnEnable and Start before the first command is read.
		Start(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A failing line is reported and skipped, and reading goes on until standard input
			// ends.
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("cannot run '" + line + "': " + e.Message);
			}
		}
	}

	public static void Start(int level)
	{
		// Engine.Frame builds a queued level through this callback, so it has to be set before
		// that frame runs.
		Engine.buildScene = Scenes.Build;
		Application.LoadLevel(level);
		Engine.Frame();
	}

	public static void Run(string line)
	{
		// Text after '#' is dropped and repeated spaces collapse, so "wait 0.5  # brake" gives the
		// words wait and 0.5; a blank or comment-only line does nothing.
		string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		// Unlike GameObject.Find, which tap uses, this also finds inactive objects; a missing name
		// leaves null, and the command then throws.
		GameObject named = words.Length > 1 ? Engine.objects.FirstOrDefault(go => go.name == words[1]) : null;
		switch (words[0])
		{
			case "tap":
				GameObject.Find(words[1]).SendMessage(words[2], words.Length > 3 ? Parse(words[3]) : null);
				break;
			case "set":
				// The value is converted to the field's own type, so "set GameManager
				// Level_clockTime 125.7" stores a float; if no component has such a field, First
				// throws.
				Component holder = named.GetComponents<Component>().First(c => c.GetType().GetField(words[2]) != null);
				FieldInfo field = holder.GetType().GetField(words[2]);
				field.SetValue(holder, Convert.ChangeType(words[3], field.FieldType, CultureInfo.InvariantCulture));
				break;
			case "move":
				named.transform.position = new Vector3(Convert.ToSingle(Parse(words[2])), Convert.ToSingle(Parse(words[3])), Convert.ToSingle(Parse(words[4])));
				break;
			case "key":
				Engine.Press(Enum.Parse<KeyCode>(words[1]));
				break;
			case "wait":
				Engine.Run(Convert.ToSingle(Parse(words[1])));
				break;
			case "show":
				Console.WriteLine(named.name + " active=" + named.activeInHierarchy + " position=" + named.transform.position);
				foreach (Component c in named.GetComponents<Component>())
				{
					Console.WriteLine("  " + c.GetType().Name + string.Concat(c.GetType().GetFields().Select(f => " " + f.Name + "=" + Format(f.GetValue(c)))));
				}
				break;
			default:
				throw new ArgumentException("unknown command " + words[0]);
		}
	}

	static object Parse(string word)
	{
		// Tried in this order, "3" becomes an int, "1.5" a float, "true" a bool, and anything else
		// stays a string.
		if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out int whole))
		{
			return whole;
		}
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
		{
			return number;
		}
		return bool.TryParse(word, out bool flag) ? flag : word;
	}

	/// <summary>
	/// string is matched before IEnumerable, so text is printed whole and not as a list of
	/// characters.
	/// </summary>
	static string Format(object value) => value switch
	{
		null => "null",
		GameObject go => go.name,
		Component c => c.gameObject.name,
		string text => text,
		IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
		IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
		_ => value.ToString()
	};
}

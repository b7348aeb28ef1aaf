// Stand-in for Unity's player: builds the scene, runs the frames and passes typed taps to the
// scripts' handlers, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static class Program
	{
		public const float FrameStep = 1f / 60;

		private static int logPrinted;

		public static void Main()
		{
			Scene.Build();
			Engine.Frame(FrameStep);
			Print();
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0)
				{
					continue;
				}
				Console.WriteLine("$ " + line.Trim());
				try
				{
					Run(line);
				}
				catch (Exception error)
				{
					Console.WriteLine("Cannot run it: " + error.Message);
				}
				Print();
			}
		}

		/// <summary>
		/// Runs one command, then frames for one second, or for the seconds that "wait" gives.
		/// </summary>
		public static void Run(string command)
		{
			string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float seconds = 1;
			if (words[0] == "key")
			{
				Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
			}
			else if (words[0] == "wait")
			{
				seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
			}
			else if (words[0] == "toggle")
			{
				Toggle toggle = Find(words[1]).GetComponentsInChildren<Toggle>()[0];
				Engine.Call(toggle, typeof(Toggle).GetProperty("isOn").SetMethod, !toggle.isOn);
			}
			else
			{
				Component target = Find(words[0]);
				MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == words.Length - 2)
					?? throw new ArgumentException(words[0] + " has no public " + words[1] + " that takes " + (words.Length - 2) + " values");
				object[] arguments = method.GetParameters()
					.Select(parameter => parameter.ParameterType.IsEnum ? Enum.Parse(parameter.ParameterType, words[2])
						: Convert.ChangeType(double.Parse(words[2], CultureInfo.InvariantCulture), parameter.ParameterType)).ToArray();
				Engine.Call(target, method, arguments);
			}
			for (int frame = 0; frame < Math.Round(seconds / FrameStep) && !Engine.QuitRequested; frame++)
			{
				Engine.Frame(FrameStep);
			}
		}

		/// <summary>
		/// The k-th active instance of "Component#k" in hierarchy order, the first without "#k".
		/// </summary>
		public static Component Find(string name)
		{
			string[] parts = name.Split('#');
			Type type = typeof(GUIManager).Assembly.GetType(parts[0]) ?? throw new ArgumentException("there is no component " + parts[0]);
			List<Component> found = Engine.Active<Component>().Where(type.IsInstanceOfType).ToList();
			int k = parts.Length > 1 ? int.Parse(parts[1]) : 1;
			return k <= found.Count ? found[k - 1] : throw new ArgumentException("there is no active " + name);
		}

		/// <summary>
		/// The tree of active objects with their texts, toggles and images, then what was played,
		/// opened or logged since the last print.
		/// </summary>
		private static void Print()
		{
			foreach (Transform root in Engine.Roots)
			{
				Print(root, 0);
			}
			for (; logPrinted < Engine.Log.Count; logPrinted++)
			{
				Console.WriteLine("> " + Engine.Log[logPrinted]);
			}
			Console.WriteLine();
		}

		private static void Print(Transform node, int depth)
		{
			if (!node.gameObject.activeSelf)
			{
				return;
			}
			string line = new string(' ', depth * 2) + node.name;
			TextMeshProUGUI text = node.GetComponent<TextMeshProUGUI>();
			if (text != null)
			{
				line += " \"" + Regex.Replace(Regex.Replace(text.text, "<[^>]*>", string.Empty).Trim(), @"\s*\n\s*", " / ") + "\"";
			}
			Toggle toggle = node.GetComponent<Toggle>();
			if (toggle != null)
			{
				line += toggle.isOn ? " [x]" : " [ ]";
			}
			Image image = node.GetComponent<Image>();
			if (image != null)
			{
				line += (image.sprite == null ? string.Empty : " " + image.sprite.name) + " #" + ColorUtility.ToHtmlStringRGBA(image.color);
			}
			Console.WriteLine(line);
			foreach (Transform child in node)
			{
				Print(child, depth + 1);
			}
		}
	}
}
